/*
 * Creates a new scheme node under a parent node. It copies the tree-node dto into a
 * ProjectTemplateTreeDTO, picks its template type name from sender, gets a generated name, and has
 * CreateBomds build the BOM dataset and price. It then inserts the record. If the insert succeeds,
 * it writes the price and name back to dto, keeps the model in _cabinetList and _proTmpTreeDto,
 * submits the dataset and updates the stored price. Progress goes to the BackgroundWorker at 75,
 * 95 and 100.
 */
using System;
using System.Data;
using System.Windows.Forms;
using Velnera.Utils;
using Velnera.Common;
using System.ComponentModel;
using ScmClient.Components;
using SCM.Core.DTO;
using ExcelAddIn4Scm.Components;
using log4net;
using FarPoint.Win.Spread.Model;

namespace ExcelAddIn4Scm
{
    public partial class RibbonScm
    {
        public void NewNode(string parentId, Components.OtherUserControl.TreeNodeDto dto, DataTable dt,
          string F_ProjectTree_ID, BackgroundWorker _bw, string sender,bool isInCabinetRow )
        {
            try
            {
                var ds = new DataSet();
                var price = 0.0;
                var model = new ProjectTemplateTreeDTO
                {
                    F_Name = dto.F_Name,
                    F_Style = dto.F_Style,
                    F_OrderID = dto.F_OrderID,
                    F_ProjectTemplateTree_ID = dto.F_ProjectTemplateTree_ID,
                    F_ParentID = parentId
                };
                // Any sender other than "loop" keeps this default type name.
                var templateTypeName = "箱柜方案";
                if (sender == "loop")
                {
                    templateTypeName = "回路方案";
                }
                model.F_TemplateTypeName = templateTypeName;
                model.F_Name = m_DataLayer.GetSameName(model);//生成方案名称            
                // ds and price are filled by reference, so price must be computed before the
                // insert below stores it.
                CreateBomds(dt, F_ProjectTree_ID, _bw, model, ref ds, ref price, sender,isInCabinetRow);//生成ds
                model.F_Price = price;//获取方案价格
                var result = m_DataLayer.InsertProjectTemplateTree(model);//保存方案数据
                // If the insert fails, dto is left unchanged, ds is not submitted and no progress
                // is reported.
                if (GlobalDefine.CheckResult(result) == ResultStatus.SUCCESS)
                {
                    dto.F_Price = price;
                    dto.F_Name = model.F_Name;
                    _cabinetList.Add(model);
                    _bw.ReportProgress(75);
                    Submit(ds); //保存BIM模型                 
                    _proTmpTreeDto = model;
                    if (_proTmpTreeDto != null)
                    {
                        _bw.ReportProgress(95);
                        m_DataLayer.UpdateProjectTemplateTreePrice(_proTmpTreeDto);
                        _bw.ReportProgress(100);
                    }
                }
            }
            catch (Exception ex)
            {
                // Exceptions are only logged, so the caller gets no failure signal.
                log.Error(ex);
            }
        }
    }
}

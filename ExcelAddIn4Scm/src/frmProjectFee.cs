/*
 * Shows two tabs: a project fee-coefficient grid filled from the project rows, BOM table and
 * folder list given to the constructor, and a system fee settings control. A combo box switches
 * the grid between compact and detailed column sets, and is hidden whenever the second tab is
 * selected. Submitting the price adjustment passes the event on to this form's subscribers and
 * then closes the form. On close, the system fee type and section list are saved through
 * ProjectFeeHelper.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using ExcelDna.Integration;
using AdjustPriceControl;
using Velnera.Common.DTO;

namespace ExcelAddIn4Scm
{
    public partial class frmProjectFee : Form
    {
        public frmProjectFee(DataRow T_ProjectInfoRow, DataRow T_ProjectExRow, DataTable dtBom, DataSet additionInfoDATA, int numberdecimal,List<ProjectTreeDTO> folderAndCabinetDTO)
        {
            InitializeComponent();
            adjustPriceUserControl1.Initi(T_ProjectInfoRow, T_ProjectExRow, dtBom, additionInfoDATA, numberdecimal, folderAndCabinetDTO);  
            adjustPriceUserControl1.AdjustPriceSubmitClick += adjustPriceUserControl1_AdjustPriceSubmitClick;

            setProjectFee1.Init();

            #region
            // The handler is attached before SelectedIndex is set, so moving the index from -1 to
            // 0 runs it and the grid opens in compact mode.
            this.comboBoxItem1.SelectedIndexChanged += new System.EventHandler(this.comboBoxItem1_SelectedIndexChanged);
            this.comboBoxItem1.SelectedIndex = 0;
            #endregion
        }

        private void comboBoxItem1_SelectedIndexChanged(object sender, EventArgs e)
        {
             
            #region 精简模式下，成本、市场、旧价、新价列隐藏
            // Index 0 is "精简" (compact), which hides the cost, market, old fee and new fee
            // columns; any other index shows them again.
            if (this.comboBoxItem1.SelectedIndex==0)
            {
                this.adjustPriceUserControl1.colCostPrice.IsVisible = false;
                this.adjustPriceUserControl1.colMarketPrice.IsVisible = false;
                this.adjustPriceUserControl1.colFeeOld.IsVisible = false;
                this.adjustPriceUserControl1.colFeeNew.IsVisible = false; 
               
            }
            else
            {
                this.adjustPriceUserControl1.colCostPrice.IsVisible = true;
                this.adjustPriceUserControl1.colMarketPrice.IsVisible = true;
                this.adjustPriceUserControl1.colFeeOld.IsVisible = true;
                this.adjustPriceUserControl1.colFeeNew.IsVisible = true; 
                
            }
            #endregion


        }

        public event EventHandler AdjustPriceSubmitClick;
        void adjustPriceUserControl1_AdjustPriceSubmitClick(object sender, EventArgs e)
        {
            // The event has no handler until a caller subscribes, so the null check avoids an
            // exception.
            if (AdjustPriceSubmitClick != null)
            {
                AdjustPriceSubmitClick(sender, e);
            }
            this.Hide();
            // Close raises FormClosed, so the system fee settings are saved after a submit as
            // well.
            this.Close();
            
        }

        private void frmProjectFee_FormClosed(object sender, FormClosedEventArgs e)
        {
            // This runs on every close, however the form was dismissed.
            ProjectFeeHelper.SaveSystemFeeType(this.setProjectFee1._feeType);
            ProjectFeeHelper.SaveSystemFeeSectionList(this.setProjectFee1._feeSectionList);
        }

        
        private void superTabControl1_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The combo box only affects the first tab's grid columns.
            if (superTabControl1.SelectedIndex == 0)
            {
                comboBoxItem1.Visible = true;
            }
            else
            {
                comboBoxItem1.Visible = false;
            }

        }


    }
}

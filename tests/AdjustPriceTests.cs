using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Text;
using System.Windows.Forms;
using AdjustPriceControl;
using DevComponents.AdvTree;
using DevComponents.DotNetBar;
using DevComponents.Editors;
using Velnera.Common.DTO;
using Xunit;

namespace Tests
{
    public class AdjustPriceTests
    {
        /// <summary>
        /// One folder holding cabinet "1#" (quantity 2) with two parts: 3 at 200 and 1 at 1500, as
        /// the add-in hands them to the fee form; the cabinet's unit price 2310 includes a 10% fee.
        /// </summary>
        private static AdjustPriceUserControl OpenProject(FeeTypeRoot feeType, List<FeeSection> feeSections)
        {
            // The fee type and the fee bands travel as UTF-8 XML in the single T_ProjectEx row
            // handed to Initi.
            DataTable info = new DataTable("T_ProjectInfo");
            info.Columns.Add("F_Project_ID");
            info.Columns.Add("F_Name");
            info.Rows.Add("P1", "示例工程");
            DataTable ex = new DataTable("T_ProjectEx");
            ex.Columns.Add("F_FeeType");
            ex.Columns.Add("F_FeeFormula");
            ex.Rows.Add(XmlHelper.XmlSerialize(feeType, Encoding.UTF8), XmlHelper.XmlSerialize(feeSections, Encoding.UTF8));

            DataTable bom = new DataTable();
            foreach (string column in new[] { "F_ProjectTree_ID", "F_Name", "F_Model", "F_Unit" })
                bom.Columns.Add(column);
            bom.Columns.Add("F_OrderID", typeof(int));
            foreach (string column in new[] { "F_Numbers", "F_Cost_Price", "F_Market_Price" })
                bom.Columns.Add(column, typeof(double));
            // Both parts belong to cabinet C1. Per cabinet the market total is 3 × 200 + 1 × 1500
            // = 2100, and the cost is 3 × 150 + 1200 = 1650, which matches F_Price2.
            bom.Rows.Add("C1", "断路器", "NM1-63", "个", 1, 3, 150, 200);
            bom.Rows.Add("C1", "框架", "GGD", "台", 2, 1, 1200, 1500);

            // The prices have to agree with the parts: 2100 × 1.1 = 2310 per cabinet, and 2310 × 2
            // = 4620 for the folder.
            ProjectTreeDTO folder = new ProjectTreeDTO { F_ProjectTree_ID = "F1", F_Name = "低压", F_Style = CabinetStyle.folder, F_Price = 4620 };
            folder.subTreeNodeList.Add(new ProjectTreeDTO { F_ProjectTree_ID = "C1", F_ParentID = "F1", F_Name = "1#", F_Style = CabinetStyle.undefine, F_Number = "2", F_OrderID = 1, F_Price = 2310, F_Price2 = 1650 });

            AdjustPriceUserControl control = new AdjustPriceUserControl();
            control.Initi(info.Rows[0], ex.Rows[0], bom, null, 2, new List<ProjectTreeDTO> { folder });
            return control;
        }

        private static FeeTypeRoot FeeType(string suitFeeType, string feeValue)
        {
            return new FeeTypeRoot { FeeType = new FeeType { SuitFeeType = suitFeeType, FeeValue = feeValue } };
        }

        private static double Cell(AdjustPriceUserControl control, Node node, DevComponents.AdvTree.ColumnHeader column)
        {
            // Values are read from the cell's TagString rather than its shown text.
            return double.Parse(node.Cells[control.ColumnIndexDic[column]].TagString);
        }

        private static T Find<T>(Control parent, string name) where T : Control
        {
            // Searches nested controls as well, and throws an index error when no control has the
            // name.
            return (T)parent.Controls.Find(name, true)[0];
        }

        [Fact]
        public void ProportionalFeeIsRepricedWhenTheCoefficientChanges()
        {
            AdjustPriceUserControl control = OpenProject(FeeType("1", "0.1"), new FeeSectionList());
            Node project = control.rootNode1.Nodes[0];
            Node cabinet = project.Nodes[0].Nodes[0];
            // The old fee is 2100 × 2 cabinets = 4200, and 10% of that is 420.
            Assert.Equal(420, Cell(control, cabinet, control.feeOldColumn), 6);
            Assert.Equal(4200, Cell(control, cabinet, control.marketPriceColumn), 6);
            Assert.Equal(4620, Cell(control, project, control.priceOldColumn), 6);

            // Setting the coefficient alone must reprice. Part fee 3 × 200 × 0.2 = 120, cabinet
            // fee 4200 × 0.2 = 840, project 4200 + 840 = 5040, which is 420 above the old 4620.
            Find<DoubleInput>(control, "doubleInputScale_D").Value = 0.2;

            Assert.Equal("0.2", control._feeTypeNew.FeeType.FeeValue);
            Assert.Equal(120, Cell(control, cabinet.Nodes[0], control.feeNewColumn), 6);
            Assert.Equal(840, Cell(control, cabinet, control.feeNewColumn), 6);
            Assert.Equal(5040, Cell(control, project, control.priceNewColumn), 6);
            Assert.Equal(420, Cell(control, project, control.difColumn), 6);
        }

        [Fact]
        public void PriceBandFeeTakesTheBandOfTheUnitPrice()
        {
            // Bands are listed highest limit first. Each part takes the band its unit price
            // reaches, so 200 gets 0.1 and 1500 gets 0.05.
            FeeSectionList bands = new FeeSectionList
            {
                new FeeSection { DownLimitPrice = "1000", CalculateScale = "0.05" },
                new FeeSection { DownLimitPrice = "0", CalculateScale = "0.1" },
            };
            AdjustPriceUserControl control = OpenProject(FeeType("2", "0"), bands);
            Node cabinet = control.rootNode1.Nodes[0].Nodes[0].Nodes[0];

            // 3 × 200 × 0.1 = 60 and 1500 × 0.05 = 75, so per cabinet (60 + 75) × 2 = 270.
            Assert.Equal(60, Cell(control, cabinet.Nodes[0], control.feeOldColumn), 6);
            Assert.Equal(75, Cell(control, cabinet.Nodes[1], control.feeOldColumn), 6);
            Assert.Equal(270, Cell(control, cabinet, control.feeOldColumn), 6);
            // The working copy starts at the lowest band, whatever order the bands were passed in.
            Assert.Equal("0", control._feeSectionListNew[0].DownLimitPrice);
        }

        [Fact]
        public void SystemFeeBandsAddedOnTheSettingsTabAreSavedAndReadBack()
        {
            string saved = ProjectFeeHelper.basePath;
            // The settings files go to a fresh temporary folder, so the real ones are neither read
            // nor overwritten. The old path is put back in finally.
            ProjectFeeHelper.basePath = Path.Combine(Path.GetTempPath(), "ProjectFeeXml-" + Guid.NewGuid().ToString("N"));
            try
            {
                SetProjectFee settings = new SetProjectFee();
                settings.Init();
                // Tab 1 holds the band inputs. Saving there leaves the system fee type at "2", as
                // asserted after reopening.
                Find<SuperTabControl>(settings, "superTabControl1").SelectedTabIndex = 1;
                Find<DoubleInput>(settings, "doubleInputMax").Value = 10000;
                Find<DoubleInput>(settings, "doubleInputScale").Value = 0.1;
                Find<ButtonX>(settings, "BtnSave").PerformClick();
                Find<DoubleInput>(settings, "doubleInputMax").Value = 50000;
                Find<DoubleInput>(settings, "doubleInputScale").Value = 0.08;
                Find<ButtonX>(settings, "BtnSave").PerformClick();
                // What frmProjectFee does when it closes.
                ProjectFeeHelper.SaveSystemFeeType(settings._feeType);
                ProjectFeeHelper.SaveSystemFeeSectionList(settings._feeSectionList);

                SetProjectFee reopened = new SetProjectFee();
                reopened.Init();
                Assert.Equal("2", reopened._feeType.FeeType.SuitFeeType);
                // The first save gives a band from 0 at 0.1. The second save gives one from 10000
                // at 0.08 and a top band from 50000, also at 0.08.
                Assert.Equal(new[] { "0", "10000", "50000" }, reopened._feeSectionList.ConvertAll(s => s.DownLimitPrice));
                Assert.Equal(new[] { "0.1", "0.08", "0.08" }, reopened._feeSectionList.ConvertAll(s => s.CalculateScale));
            }
            finally
            {
                Directory.Delete(ProjectFeeHelper.basePath, true);
                ProjectFeeHelper.basePath = saved;
            }
        }
    }
}

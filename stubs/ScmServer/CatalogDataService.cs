// Stands in for the cloud server's catalogue data service (WebService/DataService.asmx), which
// DataLayer2 (003) calls: this part serves the product search and the templates (schemes).
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Web.Services;
using SCM.Core.DTO;
using Velnera.Utils;

namespace ScmServer.Catalog
{
    [WebService(Namespace = "http://tempuri.org/")]
    public partial class DataService : System.Web.Services.WebService
    {
        #region 产品
        /// <summary>Products with the names of their class, manufacturer and category.</summary>
        private static DataTable Products(Func<DataRow, bool> match)
        {
            DataTable products = Store.Rows(Store.Table("T_Product", "F_Product_ID", typeof(string), "F_Product_Name", typeof(string), "F_Model", typeof(string),
                "F_Class_ID", typeof(string), "F_Manufacturer_ID", typeof(string), "F_Category_ID", typeof(string)), match);
            products.TableName = "T_Product";
            products.Columns.Add("F_Class_Name", typeof(string));
            products.Columns.Add("F_Manufacturer_Name", typeof(string));
            products.Columns.Add("F_Category_Name", typeof(string));
            foreach (DataRow row in products.Rows)
            {
                row["F_Class_Name"] = Name("T_Class", "F_Class_ID", row["F_Class_ID"]);
                row["F_Manufacturer_Name"] = Name("T_Manufacturer", "F_Manufacturer_ID", row["F_Manufacturer_ID"]);
                row["F_Category_Name"] = Name("T_Category", "F_Category_ID", row["F_Category_ID"]);
            }
            return products;
        }

        private static string Name(string table, string key, object id)
        {
            DataRow row = Store.Table(table, key, typeof(string), "F_Name", typeof(string)).Rows.Cast<DataRow>().FirstOrDefault(r => Store.Same(r[key], id));
            return row == null ? "" : Store.Value(row["F_Name"]);
        }

        /// <summary>
        /// The products, their appendices, the factory's own entries for them and the supplier
        /// discounts of their classes in the member's factory.
        /// </summary>
        private static byte[] ProductsAndAppendices(DataRow member, DataTable products)
        {
            List<string> ids = products.Rows.Cast<DataRow>().Select(r => Store.Value(r["F_Product_ID"])).ToList();
            List<string> classes = products.Rows.Cast<DataRow>().Select(r => Store.Value(r["F_Class_ID"])).ToList();
            DataTable appendices = Store.Rows(Store.Table("T_ProductAppendix", "F_Appendix_ID", typeof(string), "F_Product_ID", typeof(string), "F_Model", typeof(string),
                "F_Price", typeof(double), "F_Unit", typeof(string)), r => ids.Contains(Store.Value(r["F_Product_ID"])));
            DataTable factoryProducts = Store.Rows(FactoryProducts(), r => Store.Same(r["F_Factory_ID"], Store.TenantOf(member)) && ids.Contains(Store.Value(r["F_Dq123_ID"])));
            DataTable discounts = Store.Rows(Store.Table("T_ClassDiscount", "F_Factory_ID", typeof(string), "F_Class_ID", typeof(string), "F_Name", typeof(string),
                "F_Discount", typeof(double), "F_Discount4Appendix", typeof(double)), r => Store.Same(r["F_Factory_ID"], Store.TenantOf(member)) && classes.Contains(Store.Value(r["F_Class_ID"])));
            return Store.Pack(products, appendices, factoryProducts, discounts);
        }

        private static DataTable FactoryProducts()
        {
            return Store.Table("T_Factory_Product", "F_Other_ID", typeof(string), "F_Factory_ID", typeof(string), "F_Dq123_ID", typeof(string),
                "F_Name", typeof(string), "F_Model", typeof(string), "F_Unit", typeof(string), "F_Manufacturer_Name", typeof(string),
                "F_Price", typeof(double), "F_PriceDetail", typeof(string), "F_Purchase_Discount", typeof(double), "F_Quoting_Discount", typeof(double),
                "F_Product_ID", typeof(string), "F_Remark", typeof(string), "F_DataSourcesType", typeof(string), "F_ProductAppendix", typeof(string),
                "F_Issue_Date", typeof(DateTime), "F_Member_ID4Factory", typeof(string));
        }

        private static bool Contains(DataRow row, string column, string text)
        {
            return Store.Value(row[column]).IndexOf(text, StringComparison.OrdinalIgnoreCase) >= 0;
        }

        /// <summary>Products whose name, model, manufacturer or class contains the text.</summary>
        private static DataTable SearchProducts(string queryString)
        {
            string text = (queryString ?? "").Trim();
            return Store.Rows(Products(r => true), r => Contains(r, "F_Product_Name", text) || Contains(r, "F_Model", text)
                || Contains(r, "F_Manufacturer_Name", text) || Contains(r, "F_Class_Name", text));
        }

        /// <summary>One page of the products found (see SearchProducts), the number found in Tables[1].</summary>
        [WebMethod]
        public byte[] GetPageProductList(string ticket, string queryString, int intPageSize, int intPage)
        {
            if (Store.Member(ticket) == null) return null;
            return Store.Page(Store.Sorted(SearchProducts(queryString), "F_Model", false), intPageSize, intPage);
        }

        [WebMethod]
        public int GetProductListCount(string ticket, string queryString)
        {
            if (Store.Member(ticket) == null) return -1;
            return SearchProducts(queryString).Rows.Count;
        }

        [WebMethod]
        public byte[] GetProductAndAppendixByID(string ticket, Guid F_Product_ID)
        {
            DataRow member = Store.Member(ticket);
            if (member == null) return null;
            return ProductsAndAppendices(member, Products(r => Store.Same(r["F_Product_ID"], F_Product_ID)));
        }

        /// <summary>The products of this model (the first only, unless multi).</summary>
        [WebMethod]
        public byte[] GetProductAndAppendix(string ticket, string F_Model, bool multi)
        {
            DataRow member = Store.Member(ticket);
            if (member == null) return null;
            DataTable products = Products(r => Store.Same(r["F_Model"], F_Model));
            while (!multi && products.Rows.Count > 1)
            {
                products.Rows.RemoveAt(products.Rows.Count - 1);
            }
            return ProductsAndAppendices(member, products);
        }

        /// <summary>The products of each model and manufacturer in the list sent (F_Model, F_Manufacturer; no manufacturer matches any).</summary>
        [WebMethod]
        public byte[] GetProductAndAppendixs(string ticket, byte[] buffercompress)
        {
            DataRow member = Store.Member(ticket);
            if (member == null) return null;
            return ProductsAndAppendices(member, Store.Rows(Products(r => true), Asked(buffercompress)));
        }

        /// <summary>Whether a product row is one of the list sent (F_Model, F_Manufacturer; no manufacturer matches any).</summary>
        private static Func<DataRow, bool> Asked(byte[] list)
        {
            DataRow[] wanted = ZipUtils.UnZipbuffer(list).Tables[0].Rows.Cast<DataRow>().ToArray();
            return r => wanted.Any(w => Store.Same(w["F_Model"], r["F_Model"])
                && (Store.Text(w, "F_Manufacturer") == "" || Store.Same(w["F_Manufacturer"], r["F_Manufacturer_Name"])));
        }

        /// <summary>
        /// The factory's own products of each model and manufacturer in the list sent (no manufacturer
        /// matches any), with their prices and discounts and the manufacturer's short name.
        /// </summary>
        [WebMethod]
        public byte[] GetMyProductAndAppendixs(string ticket, byte[] bufferbase, string F_Factory_ID)
        {
            if (Store.Member(ticket) == null) return null;
            Func<DataRow, bool> asked = Asked(bufferbase);
            DataTable mine = Store.Rows(FactoryProducts(), r => Store.Same(r["F_Factory_ID"], F_Factory_ID) && asked(r));
            mine.Columns.Add("F_Manufacturer_ShortName", typeof(string));
            DataTable makers = Store.Table("T_Manufacturer", "F_Manufacturer_ID", typeof(string), "F_Name", typeof(string), "F_ShortName", typeof(string));
            foreach (DataRow row in mine.Rows)
            {
                DataRow maker = makers.Rows.Cast<DataRow>().FirstOrDefault(m => Store.Same(m["F_Name"], row["F_Manufacturer_Name"]));
                row["F_Manufacturer_ShortName"] = maker == null ? "" : Store.Value(maker["F_ShortName"]);
            }
            return Store.Pack(mine);
        }

        /// <summary>The member's factory's own products.</summary>
        [WebMethod]
        public byte[] GetFactoryProductAllModel(string ticket)
        {
            DataRow member = Store.Member(ticket);
            if (member == null) return null;
            return Store.Pack(Store.Rows(FactoryProducts(), r => Store.Same(r["F_Factory_ID"], Store.TenantOf(member))));
        }

        /// <summary>
        /// The models of the member's factory's own products, with their manufacturers and prices, and the
        /// other columns the add-in fills when it adds one to this list (myProductControl_NewMethod).
        /// </summary>
        [WebMethod]
        public byte[] GetFactoryProductAllModelAndProducer(string ticket)
        {
            DataRow member = Store.Member(ticket);
            if (member == null) return null;
            return Store.Pack(new DataView(Store.Rows(FactoryProducts(), r => Store.Same(r["F_Factory_ID"], Store.TenantOf(member))))
                .ToTable("T_Factory_Product", false, "F_Model", "F_Manufacturer_Name", "F_Price", "F_Name", "F_Unit", "F_PriceDetail", "F_Purchase_Discount", "F_Quoting_Discount"));
        }

        /// <summary>
        /// The member's factory's own products for a text of the smart input: a model, or a candidate
        /// "model 【manufacturer】 ￥price" (the model and, when given, the manufacturer must match).
        /// </summary>
        [WebMethod]
        public byte[] GetFactoryProductOne(string ticket, string F_Model)
        {
            DataRow member = Store.Member(ticket);
            if (member == null) return null;
            string text = F_Model ?? "";
            string[] parts = text.Split(new[] { " 【", "】", " ￥" }, StringSplitOptions.None);
            string manufacturer = text.Contains(" 【") ? parts[1] : "";
            return Store.Pack(Store.Rows(FactoryProducts(), r => Store.Same(r["F_Factory_ID"], Store.TenantOf(member)) && Store.Same(r["F_Model"], parts[0].Trim())
                && (manufacturer == "" || Store.Same(r["F_Manufacturer_Name"], manufacturer))));
        }

        /// <summary>The member's factory's own products of this name, model and manufacturer (those given).</summary>
        [WebMethod]
        public byte[] GetFactoryProductOne2(string ticket, Velnera.Common.DTO.QueryFactoryProductDTO dto)
        {
            DataRow member = Store.Member(ticket);
            if (member == null) return null;
            return Store.Pack(Store.Rows(FactoryProducts(), r => Store.Same(r["F_Factory_ID"], Store.TenantOf(member))
                && (string.IsNullOrEmpty(dto.F_Name) || Store.Same(r["F_Name"], dto.F_Name)) && (string.IsNullOrEmpty(dto.F_Model) || Store.Same(r["F_Model"], dto.F_Model))
                && (string.IsNullOrEmpty(dto.F_Manufacturer_Name) || Store.Same(r["F_Manufacturer_Name"], dto.F_Manufacturer_Name))));
        }

        /// <summary>The factory's own entry for a catalogue product.</summary>
        [WebMethod]
        public byte[] GetFactoryProductOne4(string ticket, Guid F_Dq123_ID)
        {
            DataRow member = Store.Member(ticket);
            if (member == null) return null;
            return Store.Pack(Store.Rows(FactoryProducts(), r => Store.Same(r["F_Factory_ID"], Store.TenantOf(member)) && Store.Same(r["F_Dq123_ID"], F_Dq123_ID)));
        }

        /// <summary>
        /// One page of the member's factory's own products whose name, model and manufacturer contain those
        /// of the filter (those given), sorted by dto.OrderName (descending with dto.OrderType).
        /// </summary>
        [WebMethod]
        public byte[] GetPageFactoryProduct(string ticket, Velnera.Common.DTO.QueryFactoryProductDTO dto, int intPageSize, int intPage)
        {
            DataRow member = Store.Member(ticket);
            if (member == null) return null;
            DataTable rows = Store.Rows(FactoryProducts(), r => Store.Same(r["F_Factory_ID"], Store.TenantOf(member)) && Contains(r, "F_Name", dto.F_Name ?? "")
                && Contains(r, "F_Model", dto.F_Model ?? "") && Contains(r, "F_Manufacturer_Name", dto.F_Manufacturer_Name ?? ""));
            return Store.Page(Store.Sorted(rows, dto.OrderName, dto.OrderType), intPageSize, intPage);
        }

        /// <summary>Adds a product, as the DTO gives it, to the member's factory's own products; -1 when it has no model.</summary>
        [WebMethod]
        public int InsertFactoryProduct(string ticket, FactoryProductDTO dto)
        {
            DataRow member = Store.Member(ticket);
            if (member == null) return 0;
            if (dto == null || string.IsNullOrEmpty(dto.F_Model)) return -1;
            DataRow row = FactoryProducts().NewRow();
            row.Table.Rows.Add(row);
            SetFactoryProduct(row, dto, true);
            if (dto.F_Product_ID == Guid.Empty) row["F_Product_ID"] = Guid.NewGuid().ToString();
            row["F_Factory_ID"] = Store.TenantOf(member);
            Store.Save();
            return 1;
        }

        /// <summary>Sets the fields the DTO gives (those not null) on the factory's own product of its F_Product_ID; -1 when there is none.</summary>
        [WebMethod]
        public int UpdateFactoryProduct(string ticket, FactoryProductDTO dto)
        {
            DataRow member = Store.Member(ticket);
            if (member == null) return 0;
            DataRow row = dto == null ? null : FactoryProducts().Rows.Cast<DataRow>().FirstOrDefault(r => Store.Same(r["F_Factory_ID"], Store.TenantOf(member))
                && Store.Same(r["F_Product_ID"], dto.F_Product_ID));
            if (row == null) return -1;
            SetFactoryProduct(row, dto, false);
            row["F_Factory_ID"] = Store.TenantOf(member);
            Store.Save();
            return 1;
        }

        /// <summary>The DTO's fields into the row (with all false, those not null); the manufacturer's short name stays with T_Manufacturer.</summary>
        private static void SetFactoryProduct(DataRow row, FactoryProductDTO dto, bool all)
        {
            foreach (System.Reflection.FieldInfo field in typeof(FactoryProductDTO).GetFields())
            {
                object value = field.GetValue(dto);
                if (field.Name != "F_Manufacturer_ShortName" && (all || value != null)) Store.Set(row, field.Name, value);
            }
        }
        #endregion

        #region 我的柜体、抽屉、母排
        /// <summary>
        /// One page of the member's factory's own items of one kind (table, its id column) whose name, model and
        /// manufacturer contain those of the filter (those given), by model.
        /// </summary>
        private static byte[] FactoryItems(string ticket, string table, string id, string name, string model, string manufacturer, int intPageSize, int intPage)
        {
            DataRow member = Store.Member(ticket);
            if (member == null) return null;
            DataTable items = Store.Table(table, id, typeof(string), "F_Other_ID", typeof(string), "F_Factory_ID", typeof(string), "F_Name", typeof(string),
                "F_Model", typeof(string), "F_Manufacturer_Name", typeof(string), "F_Unit", typeof(string), "F_Price", typeof(double), "F_Remark", typeof(string));
            return Store.Page(Store.Sorted(Store.Rows(items, r => Store.Same(r["F_Factory_ID"], Store.TenantOf(member)) && Contains(r, "F_Name", name ?? "")
                && Contains(r, "F_Model", model ?? "") && Contains(r, "F_Manufacturer_Name", manufacturer ?? "")), "F_Model", false), intPageSize, intPage);
        }

        [WebMethod]
        public byte[] GetPageFactoryCabinet(string ticket, Velnera.Common.DTO.QueryFactoryCabinetDTO dto, int intPageSize, int intPage)
        {
            return FactoryItems(ticket, "T_Factory_Cabinet", "F_Cabinet_ID", dto.F_Name, dto.F_Model, dto.F_Manufacturer_Name, intPageSize, intPage);
        }

        [WebMethod]
        public byte[] GetPageFactoryDrawer(string ticket, Velnera.Common.DTO.QueryFactoryDrawerDTO dto, int intPageSize, int intPage)
        {
            return FactoryItems(ticket, "T_Factory_Drawer", "F_Drawer_ID", dto.F_Name, dto.F_Model, dto.F_Manufacturer_Name, intPageSize, intPage);
        }

        [WebMethod]
        public byte[] GetPageFactoryBus(string ticket, Velnera.Common.DTO.QueryFactoryBusDTO dto, int intPageSize, int intPage)
        {
            return FactoryItems(ticket, "T_Factory_Bus", "F_Bus_ID", dto.F_Name, dto.F_Model, dto.F_Manufacturer_Name, intPageSize, intPage);
        }
        #endregion

        #region 方案模板
        private static DataTable TemplateTrees()
        {
            return Store.Table("T_ProjectTemplate_Tree", "F_ProjectTemplateTree_ID", typeof(string), "F_Factory_ID", typeof(string), "F_Name", typeof(string),
                "F_ParentID", typeof(string), "F_isShow", typeof(int), "F_Name_PinYin", typeof(string), "F_OrderID", typeof(int), "F_Price", typeof(double),
                "F_Style", typeof(int), "F_TemplateTypeName", typeof(string), "F_IsShare", typeof(int));
        }

        private static DataTable TemplateBoms()
        {
            return Store.Table("T_ProjectTemplate_BOM", "F_BOM_ID", typeof(string), "F_ProjectTemplateTree_ID", typeof(string), "F_Parent_BOM_ID", typeof(string),
                "F_OrderID", typeof(int));
        }

        /// <summary>A factory's template trees; with no factory, the shared ones.</summary>
        [WebMethod]
        public byte[] GetProjectTemplateTreeListByFactoryId(string ticket, string FactoryId)
        {
            if (Store.Member(ticket) == null) return null;
            return Store.Pack(Store.Sorted(Store.Rows(TemplateTrees(), r => FactoryId == null ? Store.Same(r["F_IsShare"], 1) : Store.Same(r["F_Factory_ID"], FactoryId)),
                "F_OrderID", false));
        }

        [WebMethod]
        public byte[] GetProjectTemplateBomList(string ticket, string F_ProjectTemplateTree_ID)
        {
            if (Store.Member(ticket) == null) return null;
            return Store.Pack(Store.Sorted(Store.Rows(TemplateBoms(), r => Store.Same(r["F_ProjectTemplateTree_ID"], F_ProjectTemplateTree_ID)), "F_OrderID", false));
        }

        /// <summary>Adds a template tree node to the member's factory (unless the node names another factory).</summary>
        [WebMethod]
        public int InsertProjectTemplateTree(string ticket, ProjectTemplateTreeDTO dto)
        {
            DataRow member = Store.Member(ticket);
            if (member == null) return -1;
            DataRow row = TemplateTrees().NewRow();
            row.Table.Rows.Add(row);
            foreach (System.Reflection.FieldInfo field in typeof(ProjectTemplateTreeDTO).GetFields())
            {
                Store.Set(row, field.Name, field.GetValue(dto));
            }
            if (string.IsNullOrEmpty(dto.F_ProjectTemplateTree_ID)) row["F_ProjectTemplateTree_ID"] = Guid.NewGuid().ToString();
            if (string.IsNullOrEmpty(dto.F_Factory_ID)) row["F_Factory_ID"] = Store.TenantOf(member);
            row["F_IsShare"] = 0;
            Store.Save();
            return 1;
        }

        /// <summary>Replaces the BOM of each tree in T_ProjectTemplate_Tree with the rows of T_ProjectTemplate_BOM.</summary>
        [WebMethod]
        public int UpdateProjectTemplateBomDataSet(string ticket, DataSet ds)
        {
            if (Store.Member(ticket) == null) return -1;
            DataTable boms = TemplateBoms();
            foreach (DataRow tree in ds.Tables["T_ProjectTemplate_Tree"].Rows)
            {
                foreach (DataRow old in boms.Rows.Cast<DataRow>().Where(r => Store.Same(r["F_ProjectTemplateTree_ID"], tree["F_ProjectTemplateTree_ID"])).ToList())
                {
                    boms.Rows.Remove(old);
                }
            }
            foreach (DataRow row in ds.Tables["T_ProjectTemplate_BOM"].Rows)
            {
                Store.AddCopy(boms, row);
            }
            Store.Save();
            return 1;
        }

        /// <summary>
        /// Sets the tree's price from its BOM: the total price of each top-level row (marked price
        /// x numbers x discount x quotation factor where the row has no total). 1 when the price
        /// changed, 0 when not.
        /// </summary>
        [WebMethod]
        public int UpdateProjectTemplateTreePrice(string ticket, ProjectTemplateTreeDTO dto)
        {
            if (Store.Member(ticket) == null) return 0;
            double price = 0;
            foreach (DataRow bom in TemplateBoms().Rows.Cast<DataRow>().Where(r => Store.Same(r["F_ProjectTemplateTree_ID"], dto.F_ProjectTemplateTree_ID) && Store.Text(r, "F_Parent_BOM_ID") == ""))
            {
                price += Store.Text(bom, "F_TotalPrice") != "" ? Number(bom, "F_TotalPrice", 0)
                    : Number(bom, "F_Marked_Price", 0) * Number(bom, "F_Numbers", 0) * Number(bom, "F_Discount", 1) * Number(bom, "F_Quotation_Factor", 1);
            }
            DataRow tree = TemplateTrees().Rows.Cast<DataRow>().FirstOrDefault(r => Store.Same(r["F_ProjectTemplateTree_ID"], dto.F_ProjectTemplateTree_ID));
            if (tree == null || Store.Same(tree["F_Price"], price)) return 0;
            tree["F_Price"] = price;
            Store.Save();
            return 1;
        }

        private static double Number(DataRow row, string column, double none)
        {
            string text = Store.Text(row, column);
            return text == "" ? none : double.Parse(text, System.Globalization.CultureInfo.InvariantCulture);
        }

        /// <summary>Deletes a template tree node, the nodes under it and their BOMs.</summary>
        [WebMethod]
        public int DeleteProjectTemplateTree(string ticket, string projectTemplateTreeId)
        {
            if (Store.Member(ticket) == null) return -1;
            DataTable trees = TemplateTrees();
            DataTable boms = TemplateBoms();
            List<string> ids = new List<string> { projectTemplateTreeId };
            for (int i = 0; i < ids.Count; i++)
            {
                ids.AddRange(trees.Rows.Cast<DataRow>().Where(r => Store.Same(r["F_ParentID"], ids[i])).Select(r => Store.Value(r["F_ProjectTemplateTree_ID"])));
            }
            foreach (DataRow row in trees.Rows.Cast<DataRow>().Where(r => ids.Any(id => Store.Same(id, r["F_ProjectTemplateTree_ID"]))).ToList())
            {
                trees.Rows.Remove(row);
            }
            foreach (DataRow row in boms.Rows.Cast<DataRow>().Where(r => ids.Any(id => Store.Same(id, r["F_ProjectTemplateTree_ID"]))).ToList())
            {
                boms.Rows.Remove(row);
            }
            Store.Save();
            return 1;
        }

        /// <summary>Shares a template tree node: it is then among the shared ones.</summary>
        [WebMethod]
        public int ShareProjectTemplateTree(string ticket, string projectTemplateTreeId)
        {
            if (Store.Member(ticket) == null) return -1;
            foreach (DataRow row in TemplateTrees().Rows.Cast<DataRow>().Where(r => Store.Same(r["F_ProjectTemplateTree_ID"], projectTemplateTreeId)))
            {
                row["F_IsShare"] = 1;
            }
            Store.Save();
            return 1;
        }

        private static bool NameTaken(string factoryId, string parentId, string name)
        {
            return TemplateTrees().Rows.Cast<DataRow>().Any(r => Store.Same(r["F_Factory_ID"], factoryId)
                && Store.Same(r["F_ParentID"], parentId) && Store.Same(r["F_Name"], name));
        }

        /// <summary>The node's name, or when a node beside it has that name, the name with the first free "(n)" added.</summary>
        [WebMethod]
        public string GetSameName(string ticket, ProjectTemplateTreeDTO dto)
        {
            DataRow member = Store.Member(ticket);
            if (member == null) return "";
            string factoryId = string.IsNullOrEmpty(dto.F_Factory_ID) ? Store.TenantOf(member) : dto.F_Factory_ID;
            string name = dto.F_Name;
            for (int n = 1; NameTaken(factoryId, dto.F_ParentID, name); n++)
            {
                name = dto.F_Name + "(" + n + ")";
            }
            return name;
        }

        /// <summary>Whether a node beside this one has its name.</summary>
        [WebMethod]
        public bool ExistName(string ticket, ProjectTemplateTreeDTO dto)
        {
            DataRow member = Store.Member(ticket);
            if (member == null) return false;
            return NameTaken(string.IsNullOrEmpty(dto.F_Factory_ID) ? Store.TenantOf(member) : dto.F_Factory_ID, dto.F_ParentID, dto.F_Name);
        }
        #endregion
    }
}

/*
 * Adds twenty-five item detail columns to the AssortedItemList table and gives both the table and
 * its row class accessors for them. The table's constructor calls AddItemDetailColumns right after
 * it creates ItemId, Barcode and ItemName, so these columns take ordinals 3 to 27. None of these
 * columns is held in a field. Each column accessor and each row property looks the column up by
 * name on every call, which is why InitVars never has to rebind them after Clone or
 * deserialization.
 */
using System;
using System.Data;

namespace NPOS.Types.Promotion.Assortments
{
    public partial class AssortedItemListDataTable
    {
        /// <summary>Adds the item detail columns (names, categories, unit, prices, descriptions).</summary>
        private void AddItemDetailColumns()
        {
            // Appends the columns in a fixed order once ItemId, Barcode and ItemName exist:
            // ShortName 3, Division 4, Cat1 8, UOM 16, MRP 19, Generated 21, Desc1 22 and Desc6
            // 27. Calling it a second time on the same table throws DuplicateNameException at
            // ShortName, so no column is added on that second call.
            Columns.Add(new DataColumn("ShortName", typeof(string)));
            Columns.Add(new DataColumn("Division", typeof(string)));
            Columns.Add(new DataColumn("Section", typeof(string)));
            Columns.Add(new DataColumn("Department", typeof(string)));
            Columns.Add(new DataColumn("Article", typeof(string)));
            Columns.Add(new DataColumn("Cat1", typeof(string)));
            Columns.Add(new DataColumn("Cat2", typeof(string)));
            Columns.Add(new DataColumn("Cat3", typeof(string)));
            Columns.Add(new DataColumn("Cat4", typeof(string)));
            Columns.Add(new DataColumn("Cat5", typeof(string)));
            Columns.Add(new DataColumn("Cat6", typeof(string)));
            Columns.Add(new DataColumn("Cat7", typeof(string)));
            Columns.Add(new DataColumn("Cat8", typeof(string)));
            Columns.Add(new DataColumn("UOM", typeof(string)));
            // SaleFactor is a string column, not a number, so its property hands back text and any
            // arithmetic needs parsing by the caller.
            Columns.Add(new DataColumn("SaleFactor", typeof(string)));
            Columns.Add(new DataColumn("VatDesc", typeof(string)));
            // MRP and RSP are decimal and Generated is DateTime; these three are the only
            // value-typed columns in this set, and the other 22 are strings.
            Columns.Add(new DataColumn("MRP", typeof(decimal)));
            Columns.Add(new DataColumn("RSP", typeof(decimal)));
            Columns.Add(new DataColumn("Generated", typeof(DateTime)));
            Columns.Add(new DataColumn("Desc1", typeof(string)));
            Columns.Add(new DataColumn("Desc2", typeof(string)));
            Columns.Add(new DataColumn("Desc3", typeof(string)));
            Columns.Add(new DataColumn("Desc4", typeof(string)));
            Columns.Add(new DataColumn("Desc5", typeof(string)));
            Columns.Add(new DataColumn("Desc6", typeof(string)));
        }

        /// <summary>
        /// Each accessor calls Columns[name] on every use. That lookup returns null, rather than
        /// throwing, when the table has no column of that name.
        /// </summary>
        public DataColumn ShortNameColumn { get { return Columns["ShortName"]; } }
        public DataColumn DivisionColumn { get { return Columns["Division"]; } }
        public DataColumn SectionColumn { get { return Columns["Section"]; } }
        public DataColumn DepartmentColumn { get { return Columns["Department"]; } }
        public DataColumn ArticleColumn { get { return Columns["Article"]; } }
        public DataColumn Cat1Column { get { return Columns["Cat1"]; } }
        public DataColumn Cat2Column { get { return Columns["Cat2"]; } }
        public DataColumn Cat3Column { get { return Columns["Cat3"]; } }
        public DataColumn Cat4Column { get { return Columns["Cat4"]; } }
        public DataColumn Cat5Column { get { return Columns["Cat5"]; } }
        public DataColumn Cat6Column { get { return Columns["Cat6"]; } }
        public DataColumn Cat7Column { get { return Columns["Cat7"]; } }
        public DataColumn Cat8Column { get { return Columns["Cat8"]; } }
        public DataColumn UOMColumn { get { return Columns["UOM"]; } }
        public DataColumn SaleFactorColumn { get { return Columns["SaleFactor"]; } }
        public DataColumn VatDescColumn { get { return Columns["VatDesc"]; } }
        public DataColumn MRPColumn { get { return Columns["MRP"]; } }
        public DataColumn RSPColumn { get { return Columns["RSP"]; } }
        public DataColumn GeneratedColumn { get { return Columns["Generated"]; } }
        public DataColumn Desc1Column { get { return Columns["Desc1"]; } }
        public DataColumn Desc2Column { get { return Columns["Desc2"]; } }
        public DataColumn Desc3Column { get { return Columns["Desc3"]; } }
        public DataColumn Desc4Column { get { return Columns["Desc4"]; } }
        public DataColumn Desc5Column { get { return Columns["Desc5"]; } }
        public DataColumn Desc6Column { get { return Columns["Desc6"]; } }
    }

    public partial class AssortedItemListRow
    {
        /// <summary>
        /// Row properties index by column name, so each access does a name lookup, and an absent
        /// column throws ArgumentException. The getter casts the raw cell, so a DBNull ShortName
        /// throws InvalidCastException. This class has no IsShortNameNull, so check
        /// IsNull("ShortName") before reading.
        /// </summary>
        public string ShortName
        {
            get { return (string)this["ShortName"]; }
            set { this["ShortName"] = value; }
        }

        public string Division
        {
            get { return (string)this["Division"]; }
            set { this["Division"] = value; }
        }

        public string Section
        {
            get { return (string)this["Section"]; }
            set { this["Section"] = value; }
        }

        public string Department
        {
            get { return (string)this["Department"]; }
            set { this["Department"] = value; }
        }

        public string Article
        {
            get { return (string)this["Article"]; }
            set { this["Article"] = value; }
        }

        public string Cat1
        {
            get { return (string)this["Cat1"]; }
            set { this["Cat1"] = value; }
        }

        public string Cat2
        {
            get { return (string)this["Cat2"]; }
            set { this["Cat2"] = value; }
        }

        public string Cat3
        {
            get { return (string)this["Cat3"]; }
            set { this["Cat3"] = value; }
        }

        public string Cat4
        {
            get { return (string)this["Cat4"]; }
            set { this["Cat4"] = value; }
        }

        public string Cat5
        {
            get { return (string)this["Cat5"]; }
            set { this["Cat5"] = value; }
        }

        public string Cat6
        {
            get { return (string)this["Cat6"]; }
            set { this["Cat6"] = value; }
        }

        public string Cat7
        {
            get { return (string)this["Cat7"]; }
            set { this["Cat7"] = value; }
        }

        public string Cat8
        {
            get { return (string)this["Cat8"]; }
            set { this["Cat8"] = value; }
        }

        /// <summary>
        /// UOM, like the other string properties here, has no typed null helper and follows the
        /// ShortName rule on DBNull.
        /// </summary>
        public string UOM
        {
            get { return (string)this["UOM"]; }
            set { this["UOM"] = value; }
        }

        public string SaleFactor
        {
            get { return (string)this["SaleFactor"]; }
            set { this["SaleFactor"] = value; }
        }

        public string VatDesc
        {
            get { return (string)this["VatDesc"]; }
            set { this["VatDesc"] = value; }
        }

        /// <summary>
        /// Unboxes a decimal. On a new row every cell starts as DBNull, so this getter throws until
        /// MRP is set; after row.MRP = 99.50m it returns 99.50.
        /// </summary>
        public decimal MRP
        {
            get { return (decimal)this["MRP"]; }
            set { this["MRP"] = value; }
        }

        public decimal RSP
        {
            get { return (decimal)this["RSP"]; }
            set { this["RSP"] = value; }
        }

        /// <summary>
        /// Uses the same DBNull rule as MRP. Nothing in this class sets Generated, so it stays
        /// DBNull until a caller assigns it.
        /// </summary>
        public DateTime Generated
        {
            get { return (DateTime)this["Generated"]; }
            set { this["Generated"] = value; }
        }

        /// <summary>
        /// Desc1 to Desc6 are strings at ordinals 22 to 27, read and written the same way as
        /// ShortName.
        /// </summary>
        public string Desc1
        {
            get { return (string)this["Desc1"]; }
            set { this["Desc1"] = value; }
        }

        public string Desc2
        {
            get { return (string)this["Desc2"]; }
            set { this["Desc2"] = value; }
        }

        public string Desc3
        {
            get { return (string)this["Desc3"]; }
            set { this["Desc3"] = value; }
        }

        public string Desc4
        {
            get { return (string)this["Desc4"]; }
            set { this["Desc4"] = value; }
        }

        public string Desc5
        {
            get { return (string)this["Desc5"]; }
            set { this["Desc5"] = value; }
        }

        /// <summary>
        /// Desc6 is the last column AddItemDetailColumns adds, at ordinal 27 of the table's 28.
        /// </summary>
        public string Desc6
        {
            get { return (string)this["Desc6"]; }
            set { this["Desc6"] = value; }
        }
    }
}

// Stand-in for the RIS web service's typed DataSets (Velneto.RISr2.Datastore.WebReference): tables with typed rows and columns.
using System;
using System.Data;

namespace Velneto.RISr2.Datastore.WebReference
{
    /// <summary>
    /// A table of typed rows: Select returns TRow[], and a key column made with Key counts down
    /// from -1, so an unsaved row has a key until the back end gives the real one.
    /// </summary>
    public class TypedTable<TRow> : TypedTableBase<TRow> where TRow : DataRow
    {
        protected TypedTable(string tableName)
        {
            TableName = tableName;
        }

        public int Count => Rows.Count;

        public TRow this[int index] => (TRow)Rows[index];

        protected void Key(string columnName)
        {
            DataColumn key = Columns.Add(columnName, typeof(decimal));
            key.AutoIncrement = true;
            key.AutoIncrementSeed = -1;
            key.AutoIncrementStep = -1;
            PrimaryKey = new[] { key };
        }

        protected override Type GetRowType()
        {
            return typeof(TRow);
        }

        protected override DataRow NewRowFromBuilder(DataRowBuilder builder)
        {
            return (TRow)Activator.CreateInstance(typeof(TRow), builder);
        }
    }

    public class MassSchedulingFilterGroups : DataSet
    {
        public MassSchedulingFilterGroups()
        {
            DataSetName = "MassSchedulingFilterGroups";
            Tables.AddRange(new DataTable[] { MM_MASTER_FILTER, MM_SCREEN_GRP_TEMPLATE, MM_SCREEN_GROUP, MM_SCREEN_GRP_X_PATIENT });
        }

        public MM_MASTER_FILTERDataTable MM_MASTER_FILTER { get; } = new MM_MASTER_FILTERDataTable();
        public MM_SCREEN_GRP_TEMPLATEDataTable MM_SCREEN_GRP_TEMPLATE { get; } = new MM_SCREEN_GRP_TEMPLATEDataTable();
        public MM_SCREEN_GROUPDataTable MM_SCREEN_GROUP { get; } = new MM_SCREEN_GROUPDataTable();
        public MM_SCREEN_GRP_X_PATIENTDataTable MM_SCREEN_GRP_X_PATIENT { get; } = new MM_SCREEN_GRP_X_PATIENTDataTable();

        public class MM_MASTER_FILTERDataTable : TypedTable<MM_MASTER_FILTERRow>
        {
            public MM_MASTER_FILTERDataTable() : base("MM_MASTER_FILTER")
            {
                Key("MM_MASTER_FILTER_KEY");
                Columns.Add("NAME");
                Columns.Add("VALUE");
                Columns.Add("ACTIVE");
            }

            public DataColumn MM_MASTER_FILTER_KEYColumn => Columns["MM_MASTER_FILTER_KEY"];
            public DataColumn NAMEColumn => Columns["NAME"];
            public DataColumn ACTIVEColumn => Columns["ACTIVE"];

            public MM_MASTER_FILTERRow NewMM_MASTER_FILTERRow()
            {
                return (MM_MASTER_FILTERRow)NewRow();
            }
        }

        public class MM_MASTER_FILTERRow : DataRow
        {
            public MM_MASTER_FILTERRow(DataRowBuilder builder) : base(builder)
            {
            }

            /// <summary>
            /// A DBNull field makes these getters throw InvalidCastException in this stub; rows of
            /// generated typed DataSets throw StrongTypingException instead.
            /// </summary>
            public decimal MM_MASTER_FILTER_KEY { get => (decimal)this["MM_MASTER_FILTER_KEY"]; set => this["MM_MASTER_FILTER_KEY"] = value; }
            public string NAME { get => (string)this["NAME"]; set => this["NAME"] = value; }
            public string VALUE { get => (string)this["VALUE"]; set => this["VALUE"] = value; }
            public string ACTIVE { get => (string)this["ACTIVE"]; set => this["ACTIVE"] = value; }
        }

        public class MM_SCREEN_GRP_TEMPLATEDataTable : TypedTable<MM_SCREEN_GRP_TEMPLATERow>
        {
            public MM_SCREEN_GRP_TEMPLATEDataTable() : base("MM_SCREEN_GRP_TEMPLATE")
            {
                Key("MM_SCREEN_GRP_TEMPLATE_KEY");
                Columns.Add("NAME");
                Columns.Add("MM_MASTER_FILTER_KEY", typeof(decimal));
                Columns.Add("PARAMETERS");
                Columns.Add("DEFAULT_TEMPLATE");
                Columns.Add("ACTIVE");
                Columns.Add("SCREENING_GROUP_TYPE_KEY", typeof(decimal));
            }

            public DataColumn MM_SCREEN_GRP_TEMPLATE_KEYColumn => Columns["MM_SCREEN_GRP_TEMPLATE_KEY"];
            public DataColumn MM_MASTER_FILTER_KEYColumn => Columns["MM_MASTER_FILTER_KEY"];
            public DataColumn DEFAULT_TEMPLATEColumn => Columns["DEFAULT_TEMPLATE"];

            public MM_SCREEN_GRP_TEMPLATERow NewMM_SCREEN_GRP_TEMPLATERow()
            {
                return (MM_SCREEN_GRP_TEMPLATERow)NewRow();
            }

            public void AddMM_SCREEN_GRP_TEMPLATERow(MM_SCREEN_GRP_TEMPLATERow row)
            {
                Rows.Add(row);
            }
        }

        public class MM_SCREEN_GRP_TEMPLATERow : DataRow
        {
            public MM_SCREEN_GRP_TEMPLATERow(DataRowBuilder builder) : base(builder)
            {
            }

            public decimal MM_SCREEN_GRP_TEMPLATE_KEY { get => (decimal)this["MM_SCREEN_GRP_TEMPLATE_KEY"]; set => this["MM_SCREEN_GRP_TEMPLATE_KEY"] = value; }
            public string NAME { get => (string)this["NAME"]; set => this["NAME"] = value; }
            public decimal MM_MASTER_FILTER_KEY { get => (decimal)this["MM_MASTER_FILTER_KEY"]; set => this["MM_MASTER_FILTER_KEY"] = value; }
            public string PARAMETERS { get => (string)this["PARAMETERS"]; set => this["PARAMETERS"] = value; }
            public string DEFAULT_TEMPLATE { get => (string)this["DEFAULT_TEMPLATE"]; set => this["DEFAULT_TEMPLATE"] = value; }
            public string ACTIVE { get => (string)this["ACTIVE"]; set => this["ACTIVE"] = value; }
            public decimal SCREENING_GROUP_TYPE_KEY { get => (decimal)this["SCREENING_GROUP_TYPE_KEY"]; set => this["SCREENING_GROUP_TYPE_KEY"] = value; }

            public bool IsSCREENING_GROUP_TYPE_KEYNull()
            {
                return IsNull("SCREENING_GROUP_TYPE_KEY");
            }
        }

        public class MM_SCREEN_GROUPDataTable : TypedTable<MM_SCREEN_GROUPRow>
        {
            public MM_SCREEN_GROUPDataTable() : base("MM_SCREEN_GROUP")
            {
                Key("MM_SCREEN_GROUP_KEY");
                Columns.Add("SCREENING_GROUP_TYPE_KEY", typeof(decimal));
                Columns.Add("NAME");
                Columns.Add("DESCRIPTION");
                Columns.Add("MM_ROUND_KEY", typeof(decimal));
                Columns.Add("FILTER_TEMPLATE_KEY", typeof(decimal));
                Columns.Add("EXTRA_FIELD");
                Columns.Add("PARAMETER_VALUES");
                Columns.Add("CREATED_DATE", typeof(DateTime));
                Columns.Add("CREATED_BY", typeof(decimal));
                Columns.Add("ACTIVE");
            }

            public DataColumn FILTER_TEMPLATE_KEYColumn => Columns["FILTER_TEMPLATE_KEY"];

            public MM_SCREEN_GROUPRow NewMM_SCREEN_GROUPRow()
            {
                return (MM_SCREEN_GROUPRow)NewRow();
            }
        }

        public class MM_SCREEN_GROUPRow : DataRow
        {
            public MM_SCREEN_GROUPRow(DataRowBuilder builder) : base(builder)
            {
            }

            public decimal MM_SCREEN_GROUP_KEY { get => (decimal)this["MM_SCREEN_GROUP_KEY"]; set => this["MM_SCREEN_GROUP_KEY"] = value; }
            public decimal SCREENING_GROUP_TYPE_KEY { get => (decimal)this["SCREENING_GROUP_TYPE_KEY"]; set => this["SCREENING_GROUP_TYPE_KEY"] = value; }
            public string NAME { get => (string)this["NAME"]; set => this["NAME"] = value; }
            public string DESCRIPTION { get => (string)this["DESCRIPTION"]; set => this["DESCRIPTION"] = value; }
            public decimal MM_ROUND_KEY { get => (decimal)this["MM_ROUND_KEY"]; set => this["MM_ROUND_KEY"] = value; }
            public decimal FILTER_TEMPLATE_KEY { get => (decimal)this["FILTER_TEMPLATE_KEY"]; set => this["FILTER_TEMPLATE_KEY"] = value; }
            public string EXTRA_FIELD { get => (string)this["EXTRA_FIELD"]; set => this["EXTRA_FIELD"] = value; }
            public string PARAMETER_VALUES { get => (string)this["PARAMETER_VALUES"]; set => this["PARAMETER_VALUES"] = value; }
            public DateTime CREATED_DATE { get => (DateTime)this["CREATED_DATE"]; set => this["CREATED_DATE"] = value; }
            public decimal CREATED_BY { get => (decimal)this["CREATED_BY"]; set => this["CREATED_BY"] = value; }
            public string ACTIVE { get => (string)this["ACTIVE"]; set => this["ACTIVE"] = value; }

            public bool IsSCREENING_GROUP_TYPE_KEYNull()
            {
                return IsNull("SCREENING_GROUP_TYPE_KEY");
            }
        }

        public class MM_SCREEN_GRP_X_PATIENTDataTable : DataTable
        {
            public MM_SCREEN_GRP_X_PATIENTDataTable() : base("MM_SCREEN_GRP_X_PATIENT")
            {
                PrimaryKey = new[] { Columns.Add("MM_SCREEN_GRP_X_PATIENT_KEY", typeof(decimal)) };
                Columns.Add("MM_SCREEN_GROUP_KEY", typeof(decimal));
                Columns.Add("PATIENT_KEY", typeof(decimal));
            }
        }
    }

    public class MMRound : DataSet
    {
        public MMRound()
        {
            DataSetName = "MMRound";
            Tables.Add(MM_ROUND);
        }

        public MM_ROUNDDataTable MM_ROUND { get; } = new MM_ROUNDDataTable();

        public class MM_ROUNDDataTable : TypedTable<MM_ROUNDRow>
        {
            public MM_ROUNDDataTable() : base("MM_ROUND")
            {
                Key("MM_ROUND_KEY");
                Columns.Add("ROUND_NUMBER", typeof(decimal));
                Columns.Add("SCREENING_GROUP_TYPE_KEY", typeof(decimal));
                Columns.Add("FROM_DATE", typeof(DateTime));
                Columns.Add("TO_DATE", typeof(DateTime));
            }
        }

        public class MM_ROUNDRow : DataRow
        {
            public MM_ROUNDRow(DataRowBuilder builder) : base(builder)
            {
            }

            public decimal MM_ROUND_KEY { get => (decimal)this["MM_ROUND_KEY"]; set => this["MM_ROUND_KEY"] = value; }
            public decimal ROUND_NUMBER { get => (decimal)this["ROUND_NUMBER"]; set => this["ROUND_NUMBER"] = value; }
        }
    }

    public class MassScreeningType : DataSet
    {
        public MassScreeningType()
        {
            DataSetName = "MassScreeningType";
            Tables.Add(MASS_SCREENING_GROUP_TYPE);
        }

        public MASS_SCREENING_GROUP_TYPEDataTable MASS_SCREENING_GROUP_TYPE { get; } = new MASS_SCREENING_GROUP_TYPEDataTable();

        public class MASS_SCREENING_GROUP_TYPEDataTable : TypedTable<MASS_SCREENING_GROUP_TYPERow>
        {
            public MASS_SCREENING_GROUP_TYPEDataTable() : base("MASS_SCREENING_GROUP_TYPE")
            {
                Key("SCREENING_GROUP_TYPE_KEY");
                Columns.Add("NAME");
                Columns.Add("USE_ROUND_NUMBER");
                Columns.Add("USE_EXTRA_FIELD");
                Columns.Add("MAX_SCREENING_GROUP_SIZE", typeof(decimal));
            }
        }

        public class MASS_SCREENING_GROUP_TYPERow : DataRow
        {
            public MASS_SCREENING_GROUP_TYPERow(DataRowBuilder builder) : base(builder)
            {
            }

            public decimal SCREENING_GROUP_TYPE_KEY { get => (decimal)this["SCREENING_GROUP_TYPE_KEY"]; set => this["SCREENING_GROUP_TYPE_KEY"] = value; }
            public string NAME { get => (string)this["NAME"]; set => this["NAME"] = value; }
            public string USE_ROUND_NUMBER { get => (string)this["USE_ROUND_NUMBER"]; set => this["USE_ROUND_NUMBER"] = value; }
            public string USE_EXTRA_FIELD { get => (string)this["USE_EXTRA_FIELD"]; set => this["USE_EXTRA_FIELD"] = value; }
            public decimal MAX_SCREENING_GROUP_SIZE { get => (decimal)this["MAX_SCREENING_GROUP_SIZE"]; set => this["MAX_SCREENING_GROUP_SIZE"] = value; }
        }
    }

    public class DocumentArchive : DataSet
    {
        public DocumentArchive()
        {
            DataSetName = "DocumentArchive";
            Tables.Add(DOCUMENT_ARCHIVE);
        }

        public DOCUMENT_ARCHIVEDataTable DOCUMENT_ARCHIVE { get; } = new DOCUMENT_ARCHIVEDataTable();

        public class DOCUMENT_ARCHIVEDataTable : TypedTable<DOCUMENT_ARCHIVERow>
        {
            public DOCUMENT_ARCHIVEDataTable() : base("DOCUMENT_ARCHIVE")
            {
                Key("DOCUMENT_ARCHIVE_KEY");
                Columns.Add("ORDER_KEY", typeof(decimal));
                Columns.Add("SPS_KEY", typeof(decimal));
                Columns.Add("CREATION_DATE", typeof(DateTime));
                Columns.Add("DOCUMENT", typeof(byte[]));
            }
        }

        public class DOCUMENT_ARCHIVERow : DataRow
        {
            public DOCUMENT_ARCHIVERow(DataRowBuilder builder) : base(builder)
            {
            }

            public decimal DOCUMENT_ARCHIVE_KEY { get => (decimal)this["DOCUMENT_ARCHIVE_KEY"]; set => this["DOCUMENT_ARCHIVE_KEY"] = value; }
            public decimal ORDER_KEY { get => (decimal)this["ORDER_KEY"]; set => this["ORDER_KEY"] = value; }
            public decimal SPS_KEY { get => (decimal)this["SPS_KEY"]; set => this["SPS_KEY"] = value; }
            public byte[] DOCUMENT { get => (byte[])this["DOCUMENT"]; set => this["DOCUMENT"] = value; }
        }
    }

    public class SiteTableDetails : DataSet
    {
        public class MetaDataDataTable : DataTable
        {
        }
    }
}

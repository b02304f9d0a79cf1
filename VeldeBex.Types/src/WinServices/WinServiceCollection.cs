/*
 * Lists Windows services and the scheduler service's jobs in a DataSet of two unrelated tables,
 * each exposed through a property of the set. Services holds three text columns per service, with
 * the status kept as text. Jobs holds a job's short code, name, description, a type name, an
 * app-setting category and an int IsEnabled flag. Each table declares its columns by name, and its
 * row class reads and writes them through the same names. A column's name and type must therefore
 * stay the same in both places.
 */
using System;
using System.Data;
using VeldeBex.Core;

namespace VeldeBex.Types.WinServices
{
    /// <summary>
    /// Typed data set of the Windows services and the scheduler service jobs.
    /// </summary>
    public class WinServiceCollection : DataSet
    {
        /// <summary>
        /// Adds Services and then Jobs with no relation or key between them, so either table can be
        /// filled or cleared on its own.
        /// </summary>
        public WinServiceCollection()
        {
            DataSetName = "WinServiceCollection";
            Tables.Add(new ServicesDataTable());
            Tables.Add(new JobsDataTable());
        }

        /// <summary>
        /// Looks the table up by name, and returns null if this name differs from the one
        /// ServicesDataTable gives its base constructor.
        /// </summary>
        public ServicesDataTable Services
        {
            get { return (ServicesDataTable)Tables["Services"]; }
        }

        /// <summary>
        /// Same rule as Services: "Jobs" must equal the name JobsDataTable passes to its base
        /// constructor.
        /// </summary>
        public JobsDataTable Jobs
        {
            get { return (JobsDataTable)Tables["Jobs"]; }
        }

        /// <summary>
        /// Installed Windows services.
        /// </summary>
        public class ServicesDataTable : TypedDataTable<ServicesRow>
        {
            /// <summary>
            /// Status is a string column, so a service's status is kept as text and nothing here
            /// converts it.
            /// </summary>
            public ServicesDataTable() : base("Services")
            {
                AddColumn("ServiceName", typeof(string));
                AddColumn("DisplayName", typeof(string));
                AddColumn("Status", typeof(string));
            }

            /// <summary>
            /// Column properties look the column up by name on each call and return null if it is
            /// missing.
            /// </summary>
            public DataColumn ServiceNameColumn { get { return Columns["ServiceName"]; } }
            public DataColumn DisplayNameColumn { get { return Columns["DisplayName"]; } }
            public DataColumn StatusColumn { get { return Columns["Status"]; } }

            /// <summary>
            /// Rows come from NewServicesRow, because ServicesRow's constructor is internal and
            /// needs a DataRowBuilder. AddServicesRow then puts the row in the table.
            /// </summary>
            public ServicesRow NewServicesRow() { return NewTypedRow(); }
            public void AddServicesRow(ServicesRow row) { AddTypedRow(row); }
            public void RemoveServicesRow(ServicesRow row) { RemoveTypedRow(row); }
        }

        /// <summary>
        /// Typed view of one Services row; every column is a string, so every property can return
        /// null directly.
        /// </summary>
        public class ServicesRow : TypedDataRow
        {
            internal ServicesRow(DataRowBuilder builder) : base(builder) { }

            public string ServiceName { get { return Get<string>("ServiceName"); } set { Set("ServiceName", value); } }
            public string DisplayName { get { return Get<string>("DisplayName"); } set { Set("DisplayName", value); } }
            public string Status { get { return Get<string>("Status"); } set { Set("Status", value); } }

            public bool IsServiceNameNull() { return IsNull("ServiceName"); }
            public void SetServiceNameNull() { SetNull("ServiceName"); }
            public bool IsDisplayNameNull() { return IsNull("DisplayName"); }
            public void SetDisplayNameNull() { SetNull("DisplayName"); }
            public bool IsStatusNull() { return IsNull("Status"); }
            public void SetStatusNull() { SetNull("Status"); }
        }

        /// <summary>
        /// Scheduler service jobs (v_MDServiceJob).
        /// </summary>
        public class JobsDataTable : TypedDataTable<JobsRow>
        {
            public JobsDataTable() : base("Jobs")
            {
                AddColumn("ServiceJobShortCode", typeof(string));
                AddColumn("ServiceJobName", typeof(string));
                AddColumn("Description", typeof(string));
                // TypeName is stored as plain text; nothing in this set loads or checks the type
                // it names.
                AddColumn("TypeName", typeof(string));
                AddColumn("AppSettingCategory", typeof(string));
                // IsEnabled is an int column, not a bool, and JobsRow reads it with Get<int>, so
                // both must change together.
                AddColumn("IsEnabled", typeof(int));
            }

            public DataColumn ServiceJobShortCodeColumn { get { return Columns["ServiceJobShortCode"]; } }
            public DataColumn ServiceJobNameColumn { get { return Columns["ServiceJobName"]; } }
            public DataColumn DescriptionColumn { get { return Columns["Description"]; } }
            public DataColumn TypeNameColumn { get { return Columns["TypeName"]; } }
            public DataColumn AppSettingCategoryColumn { get { return Columns["AppSettingCategory"]; } }
            public DataColumn IsEnabledColumn { get { return Columns["IsEnabled"]; } }

            /// <summary>
            /// NewJobsRow creates the row, AddJobsRow puts it in the table and RemoveJobsRow takes
            /// it out, each through the generic base class.
            /// </summary>
            public JobsRow NewJobsRow() { return NewTypedRow(); }
            public void AddJobsRow(JobsRow row) { AddTypedRow(row); }
            public void RemoveJobsRow(JobsRow row) { RemoveTypedRow(row); }
        }

        /// <summary>
        /// Typed view of one Jobs row; its internal constructor means rows come from NewJobsRow.
        /// </summary>
        public class JobsRow : TypedDataRow
        {
            internal JobsRow(DataRowBuilder builder) : base(builder) { }

            public string ServiceJobShortCode { get { return Get<string>("ServiceJobShortCode"); } set { Set("ServiceJobShortCode", value); } }
            public string ServiceJobName { get { return Get<string>("ServiceJobName"); } set { Set("ServiceJobName", value); } }
            public string Description { get { return Get<string>("Description"); } set { Set("Description", value); } }
            public string TypeName { get { return Get<string>("TypeName"); } set { Set("TypeName", value); } }
            public string AppSettingCategory { get { return Get<string>("AppSettingCategory"); } set { Set("AppSettingCategory", value); } }
            /// <summary>
            /// IsEnabled returns an int, which has no null, so test IsIsEnabledNull first where the
            /// column may hold no value.
            /// </summary>
            public int IsEnabled { get { return Get<int>("IsEnabled"); } set { Set("IsEnabled", value); } }

            public bool IsServiceJobShortCodeNull() { return IsNull("ServiceJobShortCode"); }
            public void SetServiceJobShortCodeNull() { SetNull("ServiceJobShortCode"); }
            public bool IsServiceJobNameNull() { return IsNull("ServiceJobName"); }
            public void SetServiceJobNameNull() { SetNull("ServiceJobName"); }
            public bool IsDescriptionNull() { return IsNull("Description"); }
            public void SetDescriptionNull() { SetNull("Description"); }
            public bool IsTypeNameNull() { return IsNull("TypeName"); }
            public void SetTypeNameNull() { SetNull("TypeName"); }
            public bool IsAppSettingCategoryNull() { return IsNull("AppSettingCategory"); }
            public void SetAppSettingCategoryNull() { SetNull("AppSettingCategory"); }
            public bool IsIsEnabledNull() { return IsNull("IsEnabled"); }
            public void SetIsEnabledNull() { SetNull("IsEnabled"); }
        }
    }
}

using System;

namespace VeldeBex
{
    /// <summary>
    /// How the columns of a collection are authorized when no column rule names them.
    /// </summary>
    public enum CollectionColumnAuthorizationMode
    {
        None,
        AllowedExcept,
        DeniedIfNotIncluded,
        AuthorizeSpecified,
        ColumnEditable,
        Deny,
        DenyAll,
        Get,
        InheritTypeAuthorizationRules,
        RelyOnTableMemberAttribute
    }
}

namespace VeldeBex.Core
{
    /// <summary>
    /// Result of a row validator: Invalid, or a failure (Incomplete, UnFixable, Append,
    /// BlockEntryValidationFailed, InvalidColumnValue, Mark) refuses the row; any other result lets it be saved.
    /// </summary>
    [Flags]
    public enum RowValidationResults
    {
        Invalid = 0,
        InValid = Invalid,
        Fail = Invalid,
        Error = Invalid,
        Valid = 1,
        OK = Valid,
        Success = Valid,
        NoError = Valid,
        Ignored = 2,
        Warning = 4,
        Incomplete = 8,
        AbortAll = 16,
        Continue = 32,
        Append = 64,
        BlockEntryValidationFailed = 128,
        WarnEntryValidationFailed = 256,
        Checked = 512,
        Fixed = 1024,
        UnFixable = 2048,
        InvalidColumnValue = 4096,
        KeyOrder = 8192,
        Mark = 16384,
        NoChange = 32768,
        RowLevel = 65536,
        SmartControlLevel = 131072,
        ValidationOptional = 262144
    }

    /// <summary>
    /// Default authorization of the columns of a collection property.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Field | AttributeTargets.Class, AllowMultiple = false, Inherited = true)]
    public class DefaultColumnAuthorizationModeAttribute : Attribute
    {
        public DefaultColumnAuthorizationModeAttribute(CollectionColumnAuthorizationMode mode)
        {
            Mode = mode;
        }

        public CollectionColumnAuthorizationMode Mode { get; private set; }
    }

    /// <summary>
    /// Names the method (RowValidationResults Method(DataRow row, out string reason)) that
    /// validates each changed row of a collection property.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property, AllowMultiple = false, Inherited = true)]
    public class RowValidatorAttribute : Attribute
    {
        public RowValidatorAttribute(string methodName)
        {
            MethodName = methodName;
        }

        public string MethodName { get; private set; }
    }

    /// <summary>
    /// Changes to the rows of this collection property make the object dirty.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property, AllowMultiple = false, Inherited = true)]
    public class TrackCollectionChangesAttribute : Attribute
    {
        public TrackCollectionChangesAttribute()
        {
        }

        public TrackCollectionChangesAttribute(bool track)
        {
            Track = track;
        }

        public bool Track { get; private set; } = true;
    }

    /// <summary>
    /// The business object locks its document (Get_LockDetail) while it is being edited.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = false, Inherited = true)]
    public class PessimisticEditAttribute : Attribute
    {
    }

    /// <summary>
    /// The business object saves its changes as they are made.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Property, AllowMultiple = false, Inherited = true)]
    public class AutoCommitAttribute : Attribute
    {
    }
}

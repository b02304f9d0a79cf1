// Stand-in for Crystal Reports (CrystalDecisions.CrystalReports.Engine and CrystalDecisions.Shared):
// FieldDefinition and FieldValueType. A table's fields are the columns of the data it was given.
using System;

namespace CrystalDecisions.Shared
{
    /// <summary>
    /// Maps a .NET column type to a field value type by its TypeCode, treating byte arrays as blobs
    /// and anything else as unknown. In this stub a table's fields are built from the columns of
    /// the data it was given, while in Crystal Reports they come from the loaded report layout.
    /// </summary>
    public enum FieldValueType
    {
        UnknownField,
        Int8sField,
        Int8uField,
        Int16sField,
        Int16uField,
        Int32sField,
        Int32uField,
        NumberField,
        CurrencyField,
        BooleanField,
        DateField,
        TimeField,
        StringField,
        TransientMemoField,
        PersistentMemoField,
        BlobField,
        DateTimeField
    }
}

namespace CrystalDecisions.CrystalReports.Engine
{
    using CrystalDecisions.Shared;

    /// <summary>A field of a report table: a column of its data.</summary>
    public class FieldDefinition
    {
        internal FieldDefinition(string name, Type dataType)
        {
            Name = name;
            ValueType = ToValueType(dataType);
        }

        public string Name { get; private set; }

        public FieldValueType ValueType { get; private set; }

        private static FieldValueType ToValueType(Type type)
        {
            switch (Type.GetTypeCode(type))
            {
                case TypeCode.SByte: return FieldValueType.Int8sField;
                case TypeCode.Byte: return FieldValueType.Int8uField;
                case TypeCode.Int16: return FieldValueType.Int16sField;
                case TypeCode.UInt16: return FieldValueType.Int16uField;
                case TypeCode.Int32: return FieldValueType.Int32sField;
                case TypeCode.UInt32: return FieldValueType.Int32uField;
                case TypeCode.Int64:
                case TypeCode.UInt64:
                case TypeCode.Single:
                case TypeCode.Double: return FieldValueType.NumberField;
                case TypeCode.Decimal: return FieldValueType.CurrencyField;
                case TypeCode.Boolean: return FieldValueType.BooleanField;
                case TypeCode.DateTime: return FieldValueType.DateTimeField;
                case TypeCode.String:
                case TypeCode.Char: return FieldValueType.StringField;
                default: return type == typeof(byte[]) ? FieldValueType.BlobField : FieldValueType.UnknownField;
            }
        }
    }
}

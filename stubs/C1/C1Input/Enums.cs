// Stand-in for ComponentOne C1Input (C1.Win.C1Input): the enums and small option classes
// (VisualStyle, FormatTypeEnum, VerticalAlignEnum, DropDownControlButtonFlags,
// FormatInfoInheritFlags, PostValidationTypeEnum, NumericInputKeyFlags, FormatInfo, ErrorInfo,
// PostValidation).
using System;
using System.ComponentModel;

namespace C1.Win.C1Input
{
    /// <summary>Look of a control; the stand-in draws every style as the plain WinForms look.</summary>
    public enum VisualStyle
    {
        Custom,
        System,
        Normal,
        Gray,
        Office2003,
        Office2007Blue,
        Office2007Black,
        Office2007Silver,
        Office2010Blue,
        Office2010Black,
        Office2010Silver,
        Office2013,
        Office2013White,
        Office2016Colorful,
        OfficeXP,
        Vista
    }

    /// <summary>How a value is turned into text.</summary>
    public enum FormatTypeEnum
    {
        DefaultFormat,
        CustomFormat,
        UseMaskProperty,
        GeneralNumber,
        Currency,
        FixedPoint,
        StandardNumber,
        Percent,
        Integer,
        ShortDate,
        LongDate,
        ShortTime,
        LongTime,
        GeneralDate,
        LongDateShortTime,
        LongDateLongTime,
        ShortDateShortTime,
        UserDefinedFormat
    }

    public enum VerticalAlignEnum
    {
        Top,
        Middle,
        Center,
        Bottom
    }

    [Flags]
    public enum DropDownControlButtonFlags
    {
        None = 0,
        UpDown = 1,
        DropDown = 2,
        Modal = 4
    }

    [Flags]
    public enum FormatInfoInheritFlags
    {
        None = 0,
        FormatType = 1,
        CustomFormat = 2,
        NullText = 4,
        EmptyAsNull = 8,
        TrimStart = 16,
        TrimEnd = 32,
        CaseSensitive = 64,
        All = 127
    }

    public enum PostValidationTypeEnum
    {
        ValuesAndIntervals,
        PreValidation,
        Intervals
    }

    [Flags]
    public enum NumericInputKeyFlags
    {
        None = 0,
        F9 = 1,
        Minus = 2,
        Plus = 4,
        Decimal = 8,
        X = 16,
        Insert = 32,
        Delete = 64,
        Default = 128
    }

    /// <summary>Format settings for showing or editing a value.</summary>
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class FormatInfo
    {
        public string CustomFormat { get; set; }

        public FormatInfoInheritFlags Inherit { get; set; } = FormatInfoInheritFlags.All;
    }

    /// <summary>Error display settings.</summary>
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class ErrorInfo
    {
        public bool ShowErrorMessage { get; set; } = true;
    }

    /// <summary>Validation settings applied after parsing.</summary>
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class PostValidation
    {
        public PostValidationTypeEnum Validation { get; set; }
    }
}

namespace C1.Win.C1Input.Localization
{
    /// <summary>Marker of the localization namespace; the stand-in shows its own strings.</summary>
    internal static class LocalizationNamespace
    {
    }
}

namespace C1.Win.C1InputPanel
{
    /// <summary>Marker of the input panel namespace; no input panel type is called.</summary>
    internal static class InputPanelNamespace
    {
    }
}

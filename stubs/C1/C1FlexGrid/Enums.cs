// Stand-in for ComponentOne C1FlexGrid (C1.Win.C1FlexGrid): the grid's enums, event argument
// classes and delegates, and C1.Win.C1FlexGrid.Util.BaseControls.BorderStyleEnum.
using System;
using System.ComponentModel;
using System.Drawing;

namespace C1.Win.C1FlexGrid
{
    public enum AllowSortingEnum
    {
        None,
        SingleColumn,
        MultiColumn,
        Free
    }

    public enum AllowDraggingEnum
    {
        None,
        Columns,
        Rows,
        Both
    }

    public enum AllowFreezingEnum
    {
        None,
        Columns,
        Rows,
        Both
    }

    public enum AllowResizingEnum
    {
        None,
        Columns,
        Rows,
        Both,
        ColumnsUniform,
        RowsUniform,
        BothUniform
    }

    public enum AllowMergingEnum
    {
        None,
        Free,
        RestrictRows,
        RestrictCols,
        RestrictAll,
        FixedOnly,
        Spill,
        Nodes,
        Custom
    }

    public enum DrawModeEnum
    {
        Normal,
        OwnerDraw
    }

    public enum SelectionModeEnum
    {
        Default,
        Cell,
        CellRange,
        Row,
        RowRange,
        Column,
        ColumnRange,
        ListBox,
        MultiRange
    }

    [Flags]
    public enum ScrollFlags
    {
        None = 0,
        DelayedScroll = 1,
        AlwaysVisible = 2,
        ScrollByRowColumn = 4,
        ShowScrollTips = 8
    }

    public enum TextAlignEnum
    {
        LeftTop,
        LeftCenter,
        LeftBottom,
        CenterTop,
        CenterCenter,
        CenterBottom,
        RightTop,
        RightCenter,
        RightBottom,
        GeneralTop,
        GeneralCenter,
        GeneralBottom
    }

    [Flags]
    public enum TreeStyleFlags
    {
        None = 0,
        Lines = 1,
        Symbols = 2,
        ButtonBar = 4,
        Leaf = 8,
        Simple = Lines | Symbols,
        Complete = Lines | Symbols | ButtonBar
    }

    public enum NodeTypeEnum
    {
        Root,
        Parent,
        FirstChild,
        LastChild,
        FirstSibling,
        LastSibling,
        NextSibling,
        PreviousSibling
    }

    /// <summary>The grid's built-in styles.</summary>
    public enum CellStyleEnum
    {
        /// <summary>
        /// This stub declares only these built-in styles, while the library's enum also has
        /// subtotal and grand-total styles.
        /// </summary>
        Normal,
        Alternate,
        Fixed,
        Highlight,
        Focus,
        Editor,
        Search,
        Frozen,
        NewRow,
        EmptyArea,
        SelectedColumnHeader,
        SelectedRowHeader
    }

    public enum BorderStyleEnum
    {
        None,
        Flat,
        Double,
        Raised,
        Inset,
        Groove,
        Fillet,
        Dotted
    }

    public enum BorderDirEnum
    {
        Both,
        Horizontal,
        Vertical
    }

    /// <summary>Look of the grid; the stand-in draws every style as the plain WinForms look.</summary>
    public enum VisualStyle
    {
        Custom,
        System,
        Office2007Blue,
        Office2007Black,
        Office2007Silver,
        Office2010Blue,
        Office2010Black,
        Office2010Silver
    }

    /// <summary>A row and a column of the grid.</summary>
    public class RowColEventArgs : EventArgs
    {
        public RowColEventArgs(int row, int col)
        {
            Row = row;
            Col = col;
        }

        public int Row { get; private set; }

        public int Col { get; private set; }

        /// <summary>Set by a handler of a Before event to stop the action.</summary>
        public bool Cancel { get; set; }
    }

    public delegate void RowColEventHandler(object sender, RowColEventArgs e);

    /// <summary>The old and new selection of the grid.</summary>
    public class RangeEventArgs : EventArgs
    {
        public RangeEventArgs(CellRange oldRange, CellRange newRange)
        {
            OldRange = oldRange;
            NewRange = newRange;
        }

        public CellRange OldRange { get; private set; }

        public CellRange NewRange { get; private set; }

        public bool Cancel { get; set; }
    }

    public delegate void RangeEventHandler(object sender, RangeEventArgs e);

    /// <summary>A cell about to be drawn; a handler may draw it itself and set Handled.</summary>
    public class OwnerDrawCellEventArgs : EventArgs
    {
        private readonly Action _drawCell;

        internal OwnerDrawCellEventArgs(Graphics graphics, int row, int col, CellStyle style, Rectangle bounds, string text, Image image, Action drawCell)
        {
            Graphics = graphics;
            Row = row;
            Col = col;
            Style = style;
            Bounds = bounds;
            Text = text;
            Image = image;
            _drawCell = drawCell;
        }

        public Graphics Graphics { get; private set; }

        public int Row { get; private set; }

        public int Col { get; private set; }

        public CellStyle Style { get; set; }

        public Rectangle Bounds { get; private set; }

        public string Text { get; set; }

        public Image Image { get; set; }

        /// <summary>Set when the handler has drawn the cell.</summary>
        public bool Handled { get; set; }

        /// <summary>Draws the cell the usual way and marks it drawn.</summary>
        public void DrawCell()
        {
            _drawCell();
            Handled = true;
        }
    }

    public delegate void OwnerDrawCellEventHandler(object sender, OwnerDrawCellEventArgs e);
}

namespace C1.Win.C1FlexGrid.Util.BaseControls
{
    /// <summary>Border around the whole grid.</summary>
    public enum BorderStyleEnum
    {
        None,
        FixedSingle,
        Fixed3D,
        Light3D,
        XpThemes
    }
}

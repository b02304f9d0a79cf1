// Stand-in for ComponentOne C1FlexGrid (C1.Win.C1FlexGrid): Row, Column, RowCollection,
// ColumnCollection, Node, GridTree and CellRange. Grid row 0 and grid column 0 are the fixed
// header row and header column when Rows.Fixed and Cols.Fixed are 1; data rows and columns
// follow them.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;

namespace C1.Win.C1FlexGrid
{
    /// <summary>A row of the grid, by its grid index.</summary>
    public class Row
    {
        private readonly C1FlexGrid _grid;

        internal Row(C1FlexGrid grid, int index)
        {
            _grid = grid;
            Index = index;
        }

        public int Index { get; private set; }

        /// <summary>The cell of that column.</summary>
        public object this[int col]
        {
            get { return _grid[Index, col]; }
            set { _grid[Index, col] = value; }
        }

        /// <summary>The cell of the column of that name.</summary>
        public object this[string colName]
        {
            get { return _grid[Index, colName]; }
            set { _grid[Index, colName] = value; }
        }

        /// <summary>The row's style, or null.</summary>
        public CellStyle Style
        {
            get { return _grid.GetRowStyle(Index); }
            set { _grid.SetRowStyle(Index, value); }
        }

        /// <summary>The row's style, made when it has none.</summary>
        public CellStyle StyleNew
        {
            get
            {
                CellStyle style = Style;
                if (style == null)
                {
                    style = new CellStyle("Row" + Index, _grid);
                    Style = style;
                }
                return style;
            }
        }

        public int HeightDisplay
        {
            get { return _grid.GetRowHeight(Index); }
            set { _grid.SetRowHeight(Index, value); }
        }

        public bool Visible
        {
            get { return _grid.GetRowVisible(Index); }
            set { _grid.SetRowVisible(Index, value); }
        }

        /// <summary>Whether the row shows: visible and not inside a collapsed node.</summary>
        public bool IsVisible
        {
            get { return _grid.GetRowVisible(Index); }
        }

        public bool Selected
        {
            get { return _grid.GetRowSelected(Index); }
            set { _grid.SetRowSelected(Index, value); }
        }

        public bool AllowEditing
        {
            get { return _grid.GetRowAllowEditing(Index); }
            set { _grid.SetRowAllowEditing(Index, value); }
        }

        /// <summary>The tree node of the row, or null when the row is no node.</summary>
        public Node Node
        {
            get { return _grid.GetRowInfo(Index).IsNode ? new Node(_grid, Index) : null; }
        }
    }

    /// <summary>The rows of the grid, fixed rows first.</summary>
    public class RowCollection : IEnumerable<Row>
    {
        private readonly C1FlexGrid _grid;

        internal RowCollection(C1FlexGrid grid)
        {
            _grid = grid;
        }

        /// <summary>All rows, the fixed ones included.</summary>
        public int Count
        {
            get { return _grid.RowCountTotal; }
            set { _grid.SetRowCount(value); }
        }

        public int Fixed
        {
            get { return _grid.FixedRows; }
            set { _grid.FixedRows = value; }
        }

        /// <summary>Height of the rows, in pixels.</summary>
        public int DefaultSize
        {
            get { return _grid.DefaultRowSize; }
            set { _grid.DefaultRowSize = value; }
        }

        public Row this[int index]
        {
            get
            {
                if (index < 0 || index >= Count) throw new ArgumentOutOfRangeException("index");
                return new Row(_grid, index);
            }
        }

        /// <summary>Inserts a tree node row at that index and level.</summary>
        public Node InsertNode(int index, int level)
        {
            _grid.InsertRowAt(index);
            RowInfo info = _grid.GetRowInfo(index);
            info.IsNode = true;
            info.Level = level;
            return new Node(_grid, index);
        }

        public IEnumerator<Row> GetEnumerator()
        {
            int count = Count;
            for (int i = 0; i < count; i++) yield return new Row(_grid, i);
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }

    /// <summary>A column of the grid, by its grid index.</summary>
    public class Column
    {
        private readonly C1FlexGrid _grid;

        internal Column(C1FlexGrid grid, int index)
        {
            _grid = grid;
            Index = index;
        }

        public int Index { get; private set; }

        public string Name
        {
            get { return _grid.GetColName(Index); }
            set { _grid.SetColName(Index, value); }
        }

        public string Caption
        {
            get { return Convert.ToString(_grid[0, Index]); }
            set { _grid.SetHeader(Index, value); }
        }

        public int Width
        {
            get { return _grid.GetColWidth(Index); }
            set { _grid.SetColWidth(Index, value); }
        }

        public int WidthDisplay
        {
            get { return _grid.GetColWidth(Index); }
            set { _grid.SetColWidth(Index, value); }
        }

        public bool Visible
        {
            get { return _grid.GetColVisible(Index); }
            set { _grid.SetColVisible(Index, value); }
        }

        public bool AllowEditing
        {
            get { return _grid.GetColAllowEditing(Index); }
            set { _grid.SetColAllowEditing(Index, value); }
        }

        /// <summary>Type of the column's values; bool shows a check box.</summary>
        public Type DataType
        {
            get { return _grid.GetColDataType(Index); }
            set { _grid.SetColDataType(Index, value); }
        }

        /// <summary>Choices offered when a cell of the column is edited, separated by '|'.</summary>
        public string ComboList
        {
            get { return StyleNew.ComboList; }
            set { StyleNew.ComboList = value; }
        }

        public string Format
        {
            get { return StyleNew.Format; }
            set { StyleNew.Format = value; }
        }

        /// <summary>Whether the column holds the current cell; setting it moves the current cell there.</summary>
        public bool Selected
        {
            get { return _grid.Col == Index; }
            set { if (value) _grid.Col = Index; }
        }

        public object UserData
        {
            get { return _grid.GetColInfo(Index).UserData; }
            set { _grid.GetColInfo(Index).UserData = value; }
        }

        public CellStyle Style
        {
            get { return _grid.GetColInfo(Index).Style; }
            set
            {
                _grid.GetColInfo(Index).Style = value;
                _grid.OnStyleChanged(value);
            }
        }

        public CellStyle StyleNew
        {
            get
            {
                ColInfo info = _grid.GetColInfo(Index);
                if (info.Style == null) info.Style = new CellStyle("Col" + Index, _grid);
                return info.Style;
            }
        }
    }

    /// <summary>The columns of the grid, fixed ones first.</summary>
    public class ColumnCollection : IEnumerable<Column>
    {
        private readonly C1FlexGrid _grid;

        internal ColumnCollection(C1FlexGrid grid)
        {
            _grid = grid;
        }

        public int Count
        {
            get { return _grid.ColCountTotal; }
            set { _grid.SetColCount(value); }
        }

        public int Fixed
        {
            get { return _grid.FixedCols; }
            set { _grid.FixedCols = value; }
        }

        public Column this[int index]
        {
            get
            {
                if (index < 0 || index >= Count) throw new ArgumentOutOfRangeException("index");
                return new Column(_grid, index);
            }
        }

        /// <summary>The column of that name, or null.</summary>
        public Column this[string name]
        {
            get
            {
                int index = IndexOf(name);
                return index < 0 ? null : new Column(_grid, index);
            }
        }

        public bool Contains(string name)
        {
            return IndexOf(name) >= 0;
        }

        public int IndexOf(string name)
        {
            return _grid.FindColIndex(name);
        }

        public IEnumerator<Column> GetEnumerator()
        {
            int count = Count;
            for (int i = 0; i < count; i++) yield return new Column(_grid, i);
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }

    /// <summary>A tree node: a row with a level; the rows below it of a deeper level are its children.</summary>
    public class Node
    {
        private readonly C1FlexGrid _grid;
        private readonly int _index;

        internal Node(C1FlexGrid grid, int index)
        {
            _grid = grid;
            _index = index;
        }

        public Row Row
        {
            get { return _grid.Rows[_index]; }
        }

        /// <summary>Number of direct children.</summary>
        public int Children
        {
            get
            {
                int count = 0;
                for (Node child = GetNode(NodeTypeEnum.FirstChild); child != null; child = child.GetNode(NodeTypeEnum.NextSibling)) count++;
                return count;
            }
        }

        /// <summary>The related node, or null.</summary>
        public Node GetNode(NodeTypeEnum type)
        {
            int level = LevelOf(_index);
            int first = _grid.Rows.Fixed;
            int count = _grid.Rows.Count;
            switch (type)
            {
                case NodeTypeEnum.Parent:
                    for (int i = _index - 1; i >= first; i--)
                        if (IsNodeRow(i) && LevelOf(i) < level) return new Node(_grid, i);
                    return null;
                case NodeTypeEnum.FirstChild:
                    for (int i = _index + 1; i < count; i++)
                    {
                        if (!IsNodeRow(i)) continue;
                        return LevelOf(i) > level ? new Node(_grid, i) : null;
                    }
                    return null;
                case NodeTypeEnum.NextSibling:
                    for (int i = _index + 1; i < count; i++)
                    {
                        if (!IsNodeRow(i)) continue;
                        if (LevelOf(i) < level) return null;
                        if (LevelOf(i) == level) return new Node(_grid, i);
                    }
                    return null;
                default:
                    return null;
            }
        }

        private bool IsNodeRow(int index)
        {
            return _grid.GetRowInfo(index).IsNode;
        }

        private int LevelOf(int index)
        {
            return _grid.GetRowInfo(index).Level;
        }
    }

    /// <summary>Where and how the grid draws its tree.</summary>
    public class GridTree
    {
        private readonly C1FlexGrid _grid;
        private int _column = -1;

        internal GridTree(C1FlexGrid grid)
        {
            _grid = grid;
        }

        /// <summary>The column that shows the tree's indents and symbols.</summary>
        public int Column
        {
            get { return _column; }
            set
            {
                _column = value;
                _grid.InvalidateGrid();
            }
        }

        public TreeStyleFlags Style { get; set; } = TreeStyleFlags.Complete;

        /// <summary>Pixels of indent per level.</summary>
        internal int Indent
        {
            get { return 16; }
        }

        /// <summary>Expands the nodes above that level and collapses the others.</summary>
        public void Show(int level)
        {
            int count = _grid.Rows.Count;
            for (int i = _grid.Rows.Fixed; i < count; i++)
            {
                RowInfo info = _grid.GetRowInfo(i);
                if (info.IsNode) info.Collapsed = info.Level >= level;
            }
            _grid.ApplyTreeVisibility();
        }
    }

    /// <summary>A block of cells, from row r1, column c1 to row r2, column c2.</summary>
    public struct CellRange
    {
        private readonly C1FlexGrid _grid;

        internal CellRange(C1FlexGrid grid, int row1, int col1, int row2, int col2)
        {
            _grid = grid;
            r1 = row1;
            c1 = col1;
            r2 = row2;
            c2 = col2;
        }

        public int r1;
        public int c1;
        public int r2;
        public int c2;

        public int TopRow
        {
            get { return Math.Min(r1, r2); }
        }

        public int BottomRow
        {
            get { return Math.Max(r1, r2); }
        }

        public int LeftCol
        {
            get { return Math.Min(c1, c2); }
        }

        public int RightCol
        {
            get { return Math.Max(c1, c2); }
        }

        /// <summary>The style of the range's first cell; setting it styles every cell of the range.</summary>
        public CellStyle Style
        {
            get { return _grid == null ? null : _grid.GetCellStyle(TopRow, LeftCol); }
            set
            {
                if (_grid == null) return;
                for (int r = TopRow; r <= BottomRow; r++)
                    for (int c = LeftCol; c <= RightCol; c++)
                        _grid.SetCellStyle(r, c, value);
            }
        }

        /// <summary>The range's style, made when it has none.</summary>
        public CellStyle StyleNew
        {
            get
            {
                CellStyle style = Style;
                if (style == null && _grid != null)
                {
                    style = new CellStyle("Cell" + TopRow + "_" + LeftCol, _grid);
                    Style = style;
                }
                return style;
            }
        }
    }

    /// <summary>What the grid keeps about a row beside its cells.</summary>
    internal class RowInfo
    {
        public CellStyle Style;
        public object UserData;
        public bool IsNode;
        public int Level;
        public bool Collapsed;
        public bool Hidden;
        public bool ReadOnly;
        public Dictionary<int, CellStyle> CellStyles;
    }

    /// <summary>What the grid keeps about a column beside its cells.</summary>
    internal class ColInfo
    {
        public CellStyle Style;
        public object UserData;
    }
}

/*
 * Declares shared interop contracts and plain data records: stream-style interfaces for seeking,
 * reading and writing bytes, lookup interfaces for items, strings, file offsets and renderers, a
 * host contract for a rendering control, value structs, enums with fixed numeric codes, and the
 * explicit-layout union PackedValue. The declarations hold no logic of their own. They fix the
 * member signatures, field sets, enum values and byte offsets that code using them relies on.
 * Every struct field is hidden from debugger variable windows, so its contents show only through
 * watch expressions or code.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Runtime.InteropServices;
using devDept.Graphics;

/// <summary>
/// The Guid attribute gives this interface a fixed identity for COM interop. COM callers reach
/// methods by slot position in declaration order, so inserting, removing or reordering members here
/// would change which method a slot calls. CopyTo reports through both its return value and the
/// bytesWritten out parameter. Every offset, length and count is a long, so positions beyond int
/// range stay expressible.
/// </summary>
[chf(typeof(kc))]
[Guid("0000000c-0000-0000-C000-000000000046")]
internal interface IStreamView : abz, amc, IDisposable
{
    long Seek(long offset, SeekOrigin origin);
    void SetSize(long size);
    long CopyTo(IStreamView destination, long count, out long bytesWritten);
    void Commit(alb flags);
    void Revert();
    void LockRegion(long offset, long length, chx lockType);
    void UnlockRegion(long offset, long length, chx lockType);
    ark Stat(bzw flags);
    IStreamView Clone();
}

/// <summary>
/// ViewState groups four int values, a Kind and five object fields. SessionState repeats this set
/// without Fourth and Resource. ControlState repeats it without Resource and adds Owner right after
/// Kind.
/// </summary>
internal struct ViewState
{
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public int First;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public int Second;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public int Third;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public int Fourth;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public chy Kind;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public kb Primary;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public aai Secondary;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public zo Settings;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public awg Extension;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public rh Resource;
}

/// <summary>
/// Width and Height are signed ints, so nothing in the struct itself keeps a dimension above zero.
/// </summary>
internal struct ImageHeader
{
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public Guid Id;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public int Width;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public int Height;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public chy Kind;
}

/// <summary>
/// Start and End are long, the same type used by IStreamView.Seek and IStreamReader.SetPosition, so
/// a range bound can go to those calls without narrowing.
/// </summary>
internal struct RangePair
{
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public long Start;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public long End;
}

/// <summary>
/// GetBitDepth returns ushort, so a depth can never be negative. GetRowOffset maps an int row index
/// to an int offset.
/// </summary>
internal interface IPixelSource
{
    ng GetPalette();
    ushort GetBitDepth();
    int GetRowOffset(int row);
}

/// <summary>
/// Row, Column and Pass are int counters, while Start and End are long byte positions. Row and
/// column indices therefore stay within int range even when positions do not.
/// </summary>
internal struct ScanContext
{
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public int Row;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public int Column;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public int Pass;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public long Start;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public long End;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public aun Mode;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public int Count;
}

internal struct ChunkSet
{
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bir Source;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public anw Header;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public aoh Data;
}

/// <summary>
/// Data has the same type as ChunkSet.Data, SeekState.Current and Previous, and the GlyphState
/// Buffer and Slot fields, so values move between these structs without conversion.
/// </summary>
internal struct ChunkRef
{
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public aoh Data;
}

internal interface IValueHolder
{
    bool HasValue();
    object GetValue();
    void Reset();
}

/// <summary>
/// The byte backing keeps each value to one byte. None is 0 and Adam7 is 1, the interlace method
/// codes of the PNG header, so a header byte can be cast straight to this enum. Any other byte
/// still casts without error but matches neither name.
/// </summary>
internal enum InterlaceMode : byte
{
    None,
    Adam7,
}

/// <summary>
/// The result comes back through an out parameter, so every implementation must assign value on all
/// paths before returning. Source is typed object and has to be cast inside the method.
/// </summary>
internal delegate void ValueSetter<T>(object source, out T value);

internal interface IStreamWriter
{
    void WriteTo(Stream stream);
}

/// <summary>
/// All three lookups return IReadOnlyList, which gives indexed read access but no add or remove
/// through this type.
/// </summary>
internal interface IItemProvider
{
    IReadOnlyList<wm> GetItems(ajw key);
    IReadOnlyList<wm> GetItemsFor(IReadOnlyList<adl> keys);
    IReadOnlyList<wm> GetAllItems();
}

/// <summary>
/// Offset and Length are long, while Index, Start and Count are int. Item positions tracked here
/// are therefore limited to int range even when byte offsets are not.
/// </summary>
internal struct SeekState
{
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public long Offset;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public long Length;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public int Index;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public aoh Current;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public aoh Previous;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public Link Next;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public int Start;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public int Count;
}

/// <summary>
/// Eleven long fields give 88 bytes of field data, laid out in declaration order under the default
/// sequential layout.
/// </summary>
internal struct MetricsBlock
{
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public long Metric1;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public long Metric2;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public long Metric3;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public long Metric4;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public long Metric5;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public long Metric6;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public long Metric7;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public long Metric8;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public long Metric9;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public long Metric10;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public long Metric11;
}

internal struct ControlState
{
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public int First;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public int Second;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public int Third;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public int Fourth;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public chy Kind;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public aky Owner;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public kb Primary;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public aai Secondary;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public zo Settings;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public awg Extension;
}

internal struct TextRun
{
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public InterfaceBinding Binding;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public int Length;
}

internal interface IStringTable
{
    bool IsEmpty();
    string GetName(int index);
    string GetText(int index);
    int IndexOfKey(int key);
    int IndexOfName(string name);
}

/// <summary>
/// The Try methods return whether the out value is meaningful, so callers test the bool before
/// using offset or handle. SetOffset is keyed by the same atq entry as TryGetOffset. SetHandle is
/// keyed by the handle itself and takes a bool instead.
/// </summary>
internal interface IFileAccess
{
    bool TryGetOffset(atq entry, out long offset);
    void SetOffset(atq entry, long offset);
    bool TryGetHandle(atq entry, out cfb handle);
    void SetHandle(cfb handle, bool value);
}

/// <summary>
/// Dispose is declared as a plain member instead of inheriting IDisposable. A reference typed as
/// IRenderHost therefore cannot go in a using statement, and releasing it through this type takes
/// an explicit Dispose call.
/// </summary>
internal interface IRenderHost
{
    bool ParentExists();
    Color GetForeColor();
    Color ParentBackColor();
    void DoubleBuffered(bool value);
    void ManageToolTip(string text);
    void EnableToolTip(bool enable);
    /// <summary>
    /// AddMessageFilter and RemoveMessageFilter form a pair, and each add is expected to be matched
    /// by a remove.
    /// </summary>
    void AddMessageFilter();
    void RemoveMessageFilter();
    bool IsDesignMode();
    Point PointToScreenControl(Point point);
    void ClipCursor(Rectangle bounds);
    void HideCursor(bool hide);
    bool PreFilterMessage(int message, IntPtr param);
    Stream LoadPickCursor();
    bool IsErrorInPaint();
    void SetParentHandle(IntPtr handle);
    /// <summary>
    /// Takes the raw window-procedure arguments plus a ref bool. It can return a result and also
    /// set handled for the caller in the same call.
    /// </summary>
    IntPtr WndProcMouse3D(IntPtr hWnd, int msg, IntPtr wParam, IntPtr lParam, ref bool handled);
    /// <summary>
    /// RenderContext has both a getter and a setter, so the context can be replaced after the host
    /// exists.
    /// </summary>
    RenderContextBase RenderContext { get; set; }
    void LoadCursors();
    void InitializeViewports();
    void Dispose();
}

/// <summary>
/// Explicit values 0 to 9 keep each kind's number stable if names are reordered. Unknown has the
/// highest value, 9.
/// </summary>
internal enum FieldKind : int
{
    PushButton = 0,
    Checkboxes = 1,
    Checkbox = 2,
    RadioButtons = 3,
    RadioButton = 4,
    Text = 5,
    ComboBox = 6,
    ListBox = 7,
    Signature = 8,
    Unknown = 9,
}

/// <summary>
/// GetValue is redeclared with new and returns T, hiding IValueHolder.GetValue, which returns
/// object. The two differ only in return type, so an implementer has to write one of them as an
/// explicit interface implementation. A call then picks the version by the static type of the
/// reference.
/// </summary>
internal interface IValueSource<T> : IValueHolder, IFlushable
{
    [System.Runtime.CompilerServices.SpecialName]
    new T GetValue();
}

internal struct LineState
{
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bvs Segment;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public int Index;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public adg Style;
}

/// <summary>
/// Miter, Round and Bevel carry fixed values 0, 1 and 2, so stored or compared numbers keep their
/// meaning if the names move.
/// </summary>
internal enum JoinStyle : int
{
    Miter = 0,
    Round = 1,
    Bevel = 2,
}

/// <summary>
/// The position is held in float X and Y. Buffer and the four Slot fields share one type, and Flags
/// is a plain int.
/// </summary>
internal struct GlyphState
{
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public cjp Font;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bxc Glyph;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public aoh Buffer;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public int Index;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public float X;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public float Y;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public aoh Slot1;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public aoh Slot2;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public aoh Slot3;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public aoh Slot4;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public int Flags;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bvc Style;
}

/// <summary>
/// CreateRenderer takes the same ajw key type and returns the same pf type as IKeyLookup.FindKey,
/// so one class can satisfy both signatures.
/// </summary>
internal interface IRenderFactory
{
    pf CreateRenderer(ajw key);
}

internal struct ListPosition
{
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public int Index;
}

/// <summary>
/// Lower numbers mean higher severity, from Corruption at 0 to Message at 4. A threshold test such
/// as level &lt;= LogLevel.Warning admits Corruption, Error and Warning and drops Information and
/// Message.
/// </summary>
internal enum LogLevel : int
{
    Corruption = 0,
    Error = 1,
    Warning = 2,
    Information = 3,
    Message = 4,
}

/// <summary>
/// Stores origin and size, not edges. The right edge is X + Width, so X 10 and Width 5 give 15; the
/// bottom edge is Y + Height the same way.
/// </summary>
internal struct RectF
{
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public float X;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public float Y;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public float Width;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public float Height;
}

internal struct SessionState
{
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public int First;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public int Second;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public int Third;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public chy Kind;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public kb Primary;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public aai Secondary;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public zo Settings;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public awg Extension;
}

/// <summary>
/// ReadByte returns a plain byte, while PeekByte returns byte?, so a peek can yield no value
/// without needing a sentinel byte. ReadBlock takes its count as int?, so null can be passed in
/// place of a number. Position, Length and SetPosition use long.
/// </summary>
internal interface IStreamReader : IDisposable
{
    long Position();
    bool CanRead();
    byte ReadByte();
    long Length();
    byte? PeekByte();
    bool IsAtEnd();
    void SetPosition(long position);
    int ReadBlock(byte[] buffer, int? count);
}

internal interface IQueryResult
{
    void Accept(aoa visitor);
    int GetCount();
}

/// <summary>
/// Kind sits at byte 0, Info at byte 4, and every payload view at byte 8. The views overlap, so
/// writing through one changes what all the others read. For example, setting PointPairData.X = 3
/// and Y = 5 makes IntPairData.First read 3 and Second read 5, because both are two sequential ints
/// starting at offset 8. The layout itself does not record which view was last written.
/// </summary>
[StructLayout(LayoutKind.Explicit)]
internal struct PackedValue
{
    [FieldOffset(0)]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public chy Kind;
    [FieldOffset(4)]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public md Info;
    [FieldOffset(8)]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public Splitter SplitterData;
    [FieldOffset(8)]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public IntPair IntPairData;
    [FieldOffset(8)]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public QuadRow QuadRowData;
    [FieldOffset(8)]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public IndexPair IndexPairData;
    [FieldOffset(8)]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public QuadInts QuadIntsData;
    [FieldOffset(8)]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public SingleInt SingleIntData;
    [FieldOffset(8)]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public RowPair RowPairData;
    [FieldOffset(8)]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public SizePair SizePairData;
    [FieldOffset(8)]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public PointPair PointPairData;
    [FieldOffset(8)]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FourInts FourIntsData;
    [FieldOffset(8)]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public TaggedRef TaggedRefData;
    public struct PointPair
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public int X;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public int Y;
    }
    /// <summary>
    /// QuadInts, QuadRow and FourInts share the same four-int sequential shape at offset 8. Each
    /// therefore reads the others' values one for one.
    /// </summary>
    public struct QuadInts
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public int First;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public int Second;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public int Third;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public int Fourth;
    }
    public struct IntPair
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public int First;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public int Second;
    }
    public struct SizePair
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public int Width;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public int Height;
    }
    /// <summary>
    /// First and FirstAlias share offset 0, and Second and SecondAlias share offset 4. Each alias
    /// is the same four bytes under another name, so writing FirstAlias = 7 makes First read 7.
    /// </summary>
    [StructLayout(LayoutKind.Explicit)]
    public struct Splitter
    {
        [FieldOffset(0)]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public int First;
        [FieldOffset(0)]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public int FirstAlias;
        [FieldOffset(4)]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public int Second;
        [FieldOffset(4)]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public int SecondAlias;
    }
    public struct IndexPair
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public int Index;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public int Count;
    }
    public struct SingleInt
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public int Value;
    }
    public struct RowPair
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public int First;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public int Second;
    }
    public struct QuadRow
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public int First;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public int Second;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public int Third;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public int Fourth;
    }
    public struct TaggedRef
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public int First;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public int Second;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public hl Tag;
    }
    public struct FourInts
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public int First;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public int Second;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public int Third;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public int Fourth;
    }
}

/// <summary>
/// PerVertexData and PerInstanceData carry explicit values 0 and 1, so their numeric codes stay
/// fixed.
/// </summary>
internal enum VertexMode : int
{
    PerVertexData = 0,
    PerInstanceData = 1,
}

/// <summary>
/// FindKey has the same key and return types as IRenderFactory.CreateRenderer, so one lookup object
/// can back both contracts.
/// </summary>
internal interface IKeyLookup
{
    pf FindKey(ajw key);
}

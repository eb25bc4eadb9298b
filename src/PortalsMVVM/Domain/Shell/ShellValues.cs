/*
 * Collects the numeric values handed to Win32 shell and window functions. They cover a show
 * command, a ShellExecuteEx mask, SHGetFileInfo flags, system image list selectors, image list
 * draw flags, two COM interface IDs, SetWindowPos flags, window style and extended style bits, and
 * several window message codes. Nothing here calls native code; each value is passed as an
 * argument or flag, usually combined with bitwise OR. The Messages table maps a raw message number
 * to the names defined for it, so a window procedure can turn msg into readable text. All members
 * are const or static, so no instance or call order is needed.
 */
using System;
using System.Collections.Generic;

namespace PortalsMVVM.Domain.Shell
{
    /// <summary>
    /// Only const and static members are declared, so callers use the type name and never need an
    /// instance. With no access modifier the class is internal to its assembly. Each const is
    /// copied into the code that uses it at compile time. HWND_BOTTOM and Messages are real fields,
    /// filled once when the type is first initialized. Reading only a const does not trigger that
    /// initialization, so a failure while building Messages shows up on first access to a static
    /// field, not on first use of a const.
    /// </summary>
    class ShellValues
    {

        /// <summary>
        /// A ShowWindow-style show command. The value 5 displays the window in its current size and
        /// position and activates it. It is Int32 because show-command parameters and fields such
        /// as nShow are signed ints, unlike the UInt32 mask below.
        /// </summary>
        public const Int32 SW_SHOW = 5;// SHOW_OPENWINDOW;

        /// <summary>
        /// A flag for the fMask field of SHELLEXECUTEINFO, which is unsigned, hence UInt32. The
        /// value 12 is 0xC, so it already contains the 0x4 item-ID-list bit. OR-ing that bit in
        /// again changes nothing. With this flag ShellExecuteEx can run verbs from the item's
        /// context menu, such as opening a properties sheet, instead of only launching a program.
        /// </summary>
        public const UInt32 SEE_MASK_INVOKEIDLIST = 12;

        // SHGetFileInfo constants
        public const uint SHGFI_ICON = 0x100; // get icon
        /// <summary>
        /// The value is zero, so OR-ing it into a flag set changes nothing. A large icon is what
        /// SHGetFileInfo returns whenever no small-icon flag is set. For example, SHGFI_ICON |
        /// SHGFI_LARGEICON is still 0x100, the same as SHGFI_ICON alone.
        /// </summary>
        public const uint SHGFI_LARGEICON = 0x000; // get large icon
        /// <summary>
        /// With this bit SHGetFileInfo does not open or even look for the file. It works from the
        /// path's extension and the dwFileAttributes argument, so a made-up name like "x.txt" still
        /// yields the text-file icon. Combined with SHGFI_ICON the flags become 0x110.
        /// </summary>
        public const uint SHGFI_USEFILEATTRIBUTES = 0x000000010; // use passed dwFileAttribute
        /// <summary>
        /// Makes SHGetFileInfo return a handle to the system image list and put the item's index
        /// into the iIcon field instead of creating a separate icon. Combined with
        /// SHGFI_USEFILEATTRIBUTES the flags are 0x4010. The index can then be used with an image
        /// list obtained through one of the SHIL sizes below.
        /// </summary>
        public const uint SHGFI_SYSICONINDEX = 0x4000; // get system icon index

        /// <summary>
        /// Although SHIL_SMALL and SHIL_LARGE look like bits, the SHIL values are not flags. Each
        /// one selects a single image list, so exactly one is passed at a time and they are never
        /// OR-ed. Note that the small list is 1 and the large list is 0, so the numbers do not grow
        /// with icon size.
        /// </summary>
        public const Int32 SHIL_SMALL = 1; // 16x16
        /// <summary>
        /// Zero selects the large list. An uninitialized int also selects this list, which is why
        /// it acts as the default.
        /// </summary>
        public const Int32 SHIL_LARGE = 0; // 32x32, default
        /// <summary>
        /// Selects the 48x48 list. The value 2 is an index, not a bit to combine with SHIL_SMALL.
        /// </summary>
        public const Int32 SHIL_EXTRALARGE = 0x2; // 48x48
        /// <summary>
        /// Selects the 256x256 list. The value 4 is used as an index on its own; it is not a bit
        /// mask, and 0x4 | 0x1 does not mean both jumbo and small.
        /// </summary>
        public const Int32 SHIL_JUMBO = 0x4; // 256x256

        /// <summary>
        /// Character count for a path buffer, including the terminating null, so the longest path
        /// it holds has 259 characters. With SHGetFileInfo it sizes the szDisplayName field of
        /// SHFILEINFO, typically as the SizeConst of a marshalled string. If that SizeConst does
        /// not match the native field, every later field of the struct is read at the wrong offset.
        /// </summary>
        public const Int32 MAX_PATH = 260; // max path
        /// <summary>
        /// Character count of the szTypeName field of SHFILEINFO, including its terminating null.
        /// Like MAX_PATH, it must match the native layout exactly when used as a marshalling size,
        /// because szTypeName follows szDisplayName in that struct.
        /// </summary>
        public const Int32 MAX_TYPE = 80; //max type length

        /// <summary>
        /// Image list drawing flag. It draws the image through its mask, so the masked pixels stay
        /// transparent instead of being filled with the list's background colour. It is a bit, so
        /// it can be OR-ed with other ILD values.
        /// </summary>
        public const Int32 ILD_TRANSPARENT = 1;
        /// <summary>
        /// Another image list drawing bit, at 0x20. Combined with ILD_TRANSPARENT the flags become
        /// 0x21. Both are plain Int32, so they combine without casts.
        /// </summary>
        public const Int32 ILD_IMAGE = 0x20;

        /// <summary>
        /// A COM interface ID written without braces, a form that both the Guid(string) constructor
        /// and GuidAttribute accept. Because it is a const string, it can be used directly as an
        /// attribute argument on an interop interface declaration, where only compile-time
        /// constants are allowed. It is also the riid passed when asking SHGetImageList for an
        /// image list.
        /// </summary>
        public const string IID_IImageList = "46EB5926-582E-4017-9FDF-E8998DAA0950";
        /// <summary>
        /// The interface ID of the second image list interface, in the same brace-less form as
        /// IID_IImageList. A caller that asks for this interface must use a matching interop
        /// declaration, because the vtable layout follows from the interface the ID names.
        /// </summary>
        public const string IID_IImageList2 = "192B9D83-50FC-457B-90A0-2B82A8B5DAE1";

        /// <summary>
        /// SetWindowPos flag. It keeps the current X and Y, so those arguments are ignored.
        /// Together with SWP_NOSIZE the flags are 0x3, which changes only z-order or activation.
        /// </summary>
        public const int SWP_NOMOVE = 0x2;
        /// <summary>
        /// SetWindowPos flag that keeps the current width and height, so the cx and cy arguments
        /// are ignored. These two flags are int, while SWP_NOZORDER and SWP_NOACTIVATE are UInt32.
        /// Casting everything to the native parameter's type keeps a combined value in one type.
        /// </summary>
        public const int SWP_NOSIZE = 1;

        /// <summary>
        /// Sent before a window's position, size or z-order changes. Its lParam points to a
        /// WINDOWPOS structure that the handler may edit to alter or block the change. The value
        /// 0x46 is 70 decimal, the key under which Messages stores this name.
        /// </summary>
        public const int WM_WINDOWPOSCHANGING = 0x0046;

        /// <summary>
        /// Index for GetWindowLong or SetWindowLong that reads or writes the extended style bits,
        /// such as WS_EX_APPWINDOW. The index is negative because non-negative indices address the
        /// window's extra memory bytes, so its sign decides what is read.
        /// </summary>
        public const int GWL_EX_STYLE = -20;
        /// <summary>
        /// Index for the basic style bits, such as WS_MAXIMIZEBOX. A style is usually changed with
        /// a read-modify-write, getting the value with this index, changing bits and writing it
        /// back, so other style bits stay as they were.
        /// </summary>
        public const int GWL_STYLE = -16;

        /// <summary>
        /// Style bit for the caption's maximize button. To remove it, clear the bit while keeping
        /// the rest. For example, 0x16CF0000 &amp; ~0x10000 gives 0x16CE0000. The frame may only
        /// redraw after SetWindowPos is called with SWP_FRAMECHANGED.
        /// </summary>
        public const int WS_MAXIMIZEBOX = 0x10000;
        /// <summary>
        /// Style bit for the minimize button, one bit above WS_MAXIMIZEBOX. Clearing both at once
        /// uses ~(0x10000 | 0x20000), which is ~0x30000. For example, 0x16CF0000 becomes
        /// 0x16CC0000.
        /// </summary>
        public const int WS_MINIMIZEBOX = 0x20000;

        public const UInt32 WM_SYSTEMMENU = 0xA4;
        public const UInt32 WP_SYSTEMMENU = 2;

        /// <summary>
        /// Extended style bit that forces a top-level window onto the taskbar. It is written
        /// through GWL_EX_STYLE. The bit is usually cleared whenever WS_EX_TOOLWINDOW is set, so
        /// that the two do not compete.
        /// </summary>
        public const int WS_EX_APPWINDOW = 0x40000;
        /// <summary>
        /// Extended style bit for a tool window: it has a smaller caption and normally no taskbar
        /// button. For example, an extended style of 0x40100 becomes (0x40100 | 0x80) &amp;
        /// ~0x40000, which is 0x180.
        /// </summary>
        public const int WS_EX_TOOLWINDOW = 0x80;

        /// <summary>
        /// Sent once, when the user finishes dragging or resizing the window. WM_WINDOWPOSCHANGING,
        /// by contrast, can arrive many times during a single drag. The value 0x232 is 562 decimal,
        /// the key this name has in Messages.
        /// </summary>
        public const int WM_EXITSIZEMOVE = 0x232;

        /// <summary>
        /// SetWindowPos flag that keeps the current z-order and makes the function ignore
        /// hWndInsertAfter. A call that passes HWND_BOTTOM to push a window down must leave this
        /// bit out, or the window stays where it is in the stack.
        /// </summary>
        public const UInt32 SWP_NOZORDER = 0x4;
        /// <summary>
        /// SetWindowPos flag that leaves activation unchanged, so repositioning does not take focus
        /// from the active window. For example, SWP_NOMOVE | SWP_NOSIZE | SWP_NOACTIVATE with
        /// HWND_BOTTOM is 0x13. That combination moves a window to the bottom of the z-order
        /// without moving, resizing or activating it.
        /// </summary>
        public const UInt32 SWP_NOACTIVATE = 0x10;

        /// <summary>
        /// As SetWindowPos's hWndInsertAfter, this puts the window at the bottom of the z-order.
        /// </summary>
        public static readonly IntPtr HWND_BOTTOM = (IntPtr)1;

        /// <summary>
        /// Keys are written with leading zeros but are decimal, because C# has no octal literals.
        /// For example, 00000070 is 70, which is 0x46 (WM_WINDOWPOSCHANGING), and 00000562 is 0x232
        /// (WM_EXITSIZEMOVE). A value with commas lists every name that shares that number. From
        /// 1024 (WM_USER) up, the same number means different things for different control classes.
        /// Adding a duplicate key throws ArgumentException while the type initializes. The indexer
        /// throws KeyNotFoundException for unlisted numbers such as 4, so TryGetValue is the
        /// non-throwing lookup. The field is public and not readonly, so every user sees any change
        /// to it.
        /// </summary>
        public static Dictionary<int, string> Messages = new Dictionary<int, string>
            {
                { 00000000, "WM_NULL" },
                { 00000001, "WM_CREATE" },
                { 00000002, "WM_DESTROY" },
                { 00000003, "WM_MOVE" },
                { 00000005, "WM_SIZE" },
                { 00000006, "WM_ACTIVATE" },
                { 00000007, "WM_SETFOCUS" },
                { 00000008, "WM_KILLFOCUS" },
                { 00000010, "WM_ENABLE" },
                { 00000011, "WM_SETREDRAW" },
                { 00000012, "WM_SETTEXT" },
                { 00000013, "WM_GETTEXT" },
                { 00000014, "WM_GETTEXTLENGTH" },
                { 00000015, "WM_PAINT" },
                { 00000016, "WM_CLOSE" },
                { 00000017, "WM_QUERYENDSESSION" },
                { 00000018, "WM_QUIT" },
                { 00000019, "WM_QUERYOPEN" },
                { 00000020, "WM_ERASEBKGND" },
                { 00000021, "WM_SYSCOLORCHANGE" },
                { 00000022, "WM_ENDSESSION" },
                { 00000024, "WM_SHOWWINDOW" },
                { 00000025, "WM_CTLCOLOR" },
                { 00000026, "WM_WININICHANGE" },
                { 00000027, "WM_DEVMODECHANGE" },
                { 00000028, "WM_ACTIVATEAPP" },
                { 00000029, "WM_FONTCHANGE" },
                { 00000030, "WM_TIMECHANGE" },
                { 00000031, "WM_CANCELMODE" },
                { 00000032, "WM_SETCURSOR" },
                { 00000033, "WM_MOUSEACTIVATE" },
                { 00000034, "WM_CHILDACTIVATE" },
                { 00000035, "WM_QUEUESYNC" },
                { 00000036, "WM_GETMINMAXINFO" },
                { 00000038, "WM_PAINTICON" },
                { 00000039, "WM_ICONERASEBKGND" },
                { 00000040, "WM_NEXTDLGCTL" },
                { 00000042, "WM_SPOOLERSTATUS" },
                { 00000043, "WM_DRAWITEM" },
                { 00000044, "WM_MEASUREITEM" },
                { 00000045, "WM_DELETEITEM" },
                { 00000046, "WM_VKEYTOITEM" },
                { 00000047, "WM_CHARTOITEM" },
                { 00000048, "WM_SETFONT" },
                { 00000049, "WM_GETFONT" },
                { 00000050, "WM_SETHOTKEY" },
                { 00000051, "WM_GETHOTKEY" },
                { 00000055, "WM_QUERYDRAGICON" },
                { 00000057, "WM_COMPAREITEM" },
                { 00000061, "WM_GETOBJECT" },
                { 00000065, "WM_COMPACTING" },
                { 00000068, "WM_COMMNOTIFY" },
                { 00000070, "WM_WINDOWPOSCHANGING" },
                { 00000071, "WM_WINDOWPOSCHANGED" },
                { 00000072, "WM_POWER" },
                { 00000073, "WM_COPYGLOBALDATA" },
                { 00000074, "WM_COPYDATA" },
                { 00000075, "WM_CANCELJOURNAL" },
                { 00000078, "WM_NOTIFY" },
                { 00000080, "WM_INPUTLANGCHANGEREQUEST" },
                { 00000081, "WM_INPUTLANGCHANGE" },
                { 00000082, "WM_TCARD" },
                { 00000083, "WM_HELP" },
                { 00000084, "WM_USERCHANGED" },
                { 00000085, "WM_NOTIFYFORMAT" },
                { 00000123, "WM_CONTEXTMENU" },
                { 00000124, "WM_STYLECHANGING" },
                { 00000125, "WM_STYLECHANGED" },
                { 00000126, "WM_DISPLAYCHANGE" },
                { 00000127, "WM_GETICON" },
                { 00000128, "WM_SETICON" },
                { 00000129, "WM_NCCREATE" },
                { 00000130, "WM_NCDESTROY" },
                { 00000131, "WM_NCCALCSIZE" },
                { 00000132, "WM_NCHITTEST" },
                { 00000133, "WM_NCPAINT" },
                { 00000134, "WM_NCACTIVATE" },
                { 00000135, "WM_GETDLGCODE" },
                { 00000136, "WM_SYNCPAINT" },
                { 00000160, "WM_NCMOUSEMOVE" },
                { 00000161, "WM_NCLBUTTONDOWN" },
                { 00000162, "WM_NCLBUTTONUP" },
                { 00000163, "WM_NCLBUTTONDBLCLK" },
                { 00000164, "WM_NCRBUTTONDOWN" },
                { 00000165, "WM_NCRBUTTONUP" },
                { 00000166, "WM_NCRBUTTONDBLCLK" },
                { 00000167, "WM_NCMBUTTONDOWN" },
                { 00000168, "WM_NCMBUTTONUP" },
                { 00000169, "WM_NCMBUTTONDBLCLK" },
                { 00000171, "WM_NCXBUTTONDOWN" },
                { 00000172, "WM_NCXBUTTONUP" },
                { 00000173, "WM_NCXBUTTONDBLCLK" },
                { 00000176, "EM_GETSEL" },
                { 00000177, "EM_SETSEL" },
                { 00000178, "EM_GETRECT" },
                { 00000179, "EM_SETRECT" },
                { 00000180, "EM_SETRECTNP" },
                { 00000181, "EM_SCROLL" },
                { 00000182, "EM_LINESCROLL" },
                { 00000183, "EM_SCROLLCARET" },
                { 00000185, "EM_GETMODIFY" },
                { 00000187, "EM_SETMODIFY" },
                { 00000188, "EM_GETLINECOUNT" },
                { 00000189, "EM_LINEINDEX" },
                { 00000190, "EM_SETHANDLE" },
                { 00000191, "EM_GETHANDLE" },
                { 00000192, "EM_GETTHUMB" },
                { 00000193, "EM_LINELENGTH" },
                { 00000194, "EM_REPLACESEL" },
                { 00000195, "EM_SETFONT" },
                { 00000196, "EM_GETLINE" },
                { 00000197, "EM_LIMITTEXT,EM_SETLIMITTEXT" },
                { 00000198, "EM_CANUNDO" },
                { 00000199, "EM_UNDO" },
                { 00000200, "EM_FMTLINES" },
                { 00000201, "EM_LINEFROMCHAR" },
                { 00000202, "EM_SETWORDBREAK" },
                { 00000203, "EM_SETTABSTOPS" },
                { 00000204, "EM_SETPASSWORDCHAR" },
                { 00000205, "EM_EMPTYUNDOBUFFER" },
                { 00000206, "EM_GETFIRSTVISIBLELINE" },
                { 00000207, "EM_SETREADONLY" },
                { 00000209, "EM_SETWORDBREAKPROC,EM_GETWORDBREAKPROC" },
                { 00000210, "EM_GETPASSWORDCHAR" },
                { 00000211, "EM_SETMARGINS" },
                { 00000212, "EM_GETMARGINS" },
                { 00000213, "EM_GETLIMITTEXT" },
                { 00000214, "EM_POSFROMCHAR" },
                { 00000215, "EM_CHARFROMPOS" },
                { 00000216, "EM_SETIMESTATUS" },
                { 00000217, "EM_GETIMESTATUS" },
                { 00000224, "SBM_SETPOS" },
                { 00000225, "SBM_GETPOS" },
                { 00000226, "SBM_SETRANGE" },
                { 00000227, "SBM_GETRANGE" },
                { 00000228, "SBM_ENABLE_ARROWS" },
                { 00000230, "SBM_SETRANGEREDRAW" },
                { 00000233, "SBM_SETSCROLLINFO" },
                { 00000234, "SBM_GETSCROLLINFO" },
                { 00000235, "SBM_GETSCROLLBARINFO" },
                { 00000240, "BM_GETCHECK" },
                { 00000241, "BM_SETCHECK" },
                { 00000242, "BM_GETSTATE" },
                { 00000243, "BM_SETSTATE" },
                { 00000244, "BM_SETSTYLE" },
                { 00000245, "BM_CLICK" },
                { 00000246, "BM_GETIMAGE" },
                { 00000247, "BM_SETIMAGE" },
                { 00000248, "BM_SETDONTCLICK" },
                { 00000255, "WM_INPUT" },
                { 00000256, "WM_KEYDOWN,WM_KEYFIRST" },
                { 00000257, "WM_KEYUP" },
                { 00000258, "WM_CHAR" },
                { 00000259, "WM_DEADCHAR" },
                { 00000260, "WM_SYSKEYDOWN" },
                { 00000261, "WM_SYSKEYUP" },
                { 00000262, "WM_SYSCHAR" },
                { 00000263, "WM_SYSDEADCHAR" },
                { 00000265, "WM_UNICHAR / WM_KEYLAST,WM_WNT_CONVERTREQUESTEX" },
                { 00000266, "WM_CONVERTREQUEST" },
                { 00000267, "WM_CONVERTRESULT" },
                { 00000268, "WM_INTERIM" },
                { 00000269, "WM_IME_STARTCOMPOSITION" },
                { 00000270, "WM_IME_ENDCOMPOSITION" },
                { 00000271, "WM_IME_COMPOSITION,WM_IME_KEYLAST" },
                { 00000272, "WM_INITDIALOG" },
                { 00000273, "WM_COMMAND" },
                { 00000274, "WM_SYSCOMMAND" },
                { 00000275, "WM_TIMER" },
                { 00000276, "WM_HSCROLL" },
                { 00000277, "WM_VSCROLL" },
                { 00000278, "WM_INITMENU" },
                { 00000279, "WM_INITMENUPOPUP" },
                { 00000280, "WM_SYSTIMER" },
                { 00000287, "WM_MENUSELECT" },
                { 00000288, "WM_MENUCHAR" },
                { 00000289, "WM_ENTERIDLE" },
                { 00000290, "WM_MENURBUTTONUP" },
                { 00000291, "WM_MENUDRAG" },
                { 00000292, "WM_MENUGETOBJECT" },
                { 00000293, "WM_UNINITMENUPOPUP" },
                { 00000294, "WM_MENUCOMMAND" },
                { 00000295, "WM_CHANGEUISTATE" },
                { 00000296, "WM_UPDATEUISTATE" },
                { 00000297, "WM_QUERYUISTATE" },
                { 00000306, "WM_CTLCOLORMSGBOX" },
                { 00000307, "WM_CTLCOLOREDIT" },
                { 00000308, "WM_CTLCOLORLISTBOX" },
                { 00000309, "WM_CTLCOLORBTN" },
                { 00000310, "WM_CTLCOLORDLG" },
                { 00000311, "WM_CTLCOLORSCROLLBAR" },
                { 00000312, "WM_CTLCOLORSTATIC" },
                { 00000512, "WM_MOUSEFIRST,WM_MOUSEMOVE" },
                { 00000513, "WM_LBUTTONDOWN" },
                { 00000514, "WM_LBUTTONUP" },
                { 00000515, "WM_LBUTTONDBLCLK" },
                { 00000516, "WM_RBUTTONDOWN" },
                { 00000517, "WM_RBUTTONUP" },
                { 00000518, "WM_RBUTTONDBLCLK" },
                { 00000519, "WM_MBUTTONDOWN" },
                { 00000520, "WM_MBUTTONUP" },
                { 00000521, "WM_MBUTTONDBLCLK,WM_MOUSELAST" },
                { 00000522, "WM_MOUSEWHEEL" },
                { 00000523, "WM_XBUTTONDOWN" },
                { 00000524, "WM_XBUTTONUP" },
                { 00000525, "WM_XBUTTONDBLCLK" },
                { 00000526, "WM_MOUSEHWHEEL" },
                { 00000528, "WM_PARENTNOTIFY" },
                { 00000529, "WM_ENTERMENULOOP" },
                { 00000530, "WM_EXITMENULOOP" },
                { 00000531, "WM_NEXTMENU" },
                { 00000532, "WM_SIZING" },
                { 00000533, "WM_CAPTURECHANGED" },
                { 00000534, "WM_MOVING" },
                { 00000536, "WM_POWERBROADCAST" },
                { 00000537, "WM_DEVICECHANGE" },
                { 00000544, "WM_MDICREATE" },
                { 00000545, "WM_MDIDESTROY" },
                { 00000546, "WM_MDIACTIVATE" },
                { 00000547, "WM_MDIRESTORE" },
                { 00000548, "WM_MDINEXT" },
                { 00000549, "WM_MDIMAXIMIZE" },
                { 00000550, "WM_MDITILE" },
                { 00000551, "WM_MDICASCADE" },
                { 00000552, "WM_MDIICONARRANGE" },
                { 00000553, "WM_MDIGETACTIVE" },
                { 00000560, "WM_MDISETMENU" },
                { 00000561, "WM_ENTERSIZEMOVE" },
                { 00000562, "WM_EXITSIZEMOVE" },
                { 00000563, "WM_DROPFILES" },
                { 00000564, "WM_MDIREFRESHMENU" },
                { 00000640, "WM_IME_REPORT" },
                { 00000641, "WM_IME_SETCONTEXT" },
                { 00000642, "WM_IME_NOTIFY" },
                { 00000643, "WM_IME_CONTROL" },
                { 00000644, "WM_IME_COMPOSITIONFULL" },
                { 00000645, "WM_IME_SELECT" },
                { 00000646, "WM_IME_CHAR" },
                { 00000648, "WM_IME_REQUEST" },
                { 00000656, "WM_IMEKEYDOWN,WM_IME_KEYDOWN" },
                { 00000657, "WM_IMEKEYUP,WM_IME_KEYUP" },
                { 00000672, "WM_NCMOUSEHOVER" },
                { 00000673, "WM_MOUSEHOVER" },
                { 00000674, "WM_NCMOUSELEAVE" },
                { 00000675, "WM_MOUSELEAVE" },
                { 00000768, "WM_CUT" },
                { 00000769, "WM_COPY" },
                { 00000770, "WM_PASTE" },
                { 00000771, "WM_CLEAR" },
                { 00000772, "WM_UNDO" },
                { 00000773, "WM_RENDERFORMAT" },
                { 00000774, "WM_RENDERALLFORMATS" },
                { 00000775, "WM_DESTROYCLIPBOARD" },
                { 00000776, "WM_DRAWCLIPBOARD" },
                { 00000777, "WM_PAINTCLIPBOARD" },
                { 00000778, "WM_VSCROLLCLIPBOARD" },
                { 00000779, "WM_SIZECLIPBOARD" },
                { 00000780, "WM_ASKCBFORMATNAME" },
                { 00000781, "WM_CHANGECBCHAIN" },
                { 00000782, "WM_HSCROLLCLIPBOARD" },
                { 00000783, "WM_QUERYNEWPALETTE" },
                { 00000784, "WM_PALETTEISCHANGING" },
                { 00000785, "WM_PALETTECHANGED" },
                { 00000786, "WM_HOTKEY" },
                { 00000791, "WM_PRINT" },
                { 00000792, "WM_PRINTCLIENT" },
                { 00000793, "WM_APPCOMMAND" },
                { 00000856, "WM_HANDHELDFIRST" },
                { 00000863, "WM_HANDHELDLAST" },
                { 00000864, "WM_AFXFIRST" },
                { 00000895, "WM_AFXLAST" },
                { 00000896, "WM_PENWINFIRST" },
                { 00000897, "WM_RCRESULT" },
                { 00000898, "WM_HOOKRCRESULT" },
                { 00000899, "WM_GLOBALRCCHANGE,WM_PENMISCINFO" },
                { 00000900, "WM_SKB" },
                { 00000901, "WM_HEDITCTL,WM_PENCTL" },
                { 00000902, "WM_PENMISC" },
                { 00000903, "WM_CTLINIT" },
                { 00000904, "WM_PENEVENT" },
                { 00000911, "WM_PENWINLAST" },
                { 00001024, "DDM_SETFMT,DM_GETDEFID,NIN_SELECT,TBM_GETPOS,WM_PSD_PAGESETUPDLG,WM_USER" },
                { 00001025, "CBEM_INSERTITEMA,DDM_DRAW,DM_SETDEFID,HKM_SETHOTKEY,PBM_SETRANGE,RB_INSERTBANDA,SB_SETTEXTA,TB_ENABLEBUTTON,TBM_GETRANGEMIN,TTM_ACTIVATE,WM_CHOOSEFONT_GETLOGFONT,WM_PSD_FULLPAGERECT" },
                { 00001026, "CBEM_SETIMAGELIST,DDM_CLOSE,DM_REPOSITION,HKM_GETHOTKEY,PBM_SETPOS,RB_DELETEBAND,SB_GETTEXTA,TB_CHECKBUTTON,TBM_GETRANGEMAX,WM_PSD_MINMARGINRECT" },
                { 00001027, "CBEM_GETIMAGELIST,DDM_BEGIN,HKM_SETRULES,PBM_DELTAPOS,RB_GETBARINFO,SB_GETTEXTLENGTHA,TBM_GETTIC,TB_PRESSBUTTON,TTM_SETDELAYTIME,WM_PSD_MARGINRECT" },
                { 00001028, "CBEM_GETITEMA,DDM_END,PBM_SETSTEP,RB_SETBARINFO,SB_SETPARTS,TB_HIDEBUTTON,TBM_SETTIC,TTM_ADDTOOLA,WM_PSD_GREEKTEXTRECT" },
                { 00001029, "CBEM_SETITEMA,PBM_STEPIT,TB_INDETERMINATE,TBM_SETPOS,TTM_DELTOOLA,WM_PSD_ENVSTAMPRECT" },
                { 00001030, "CBEM_GETCOMBOCONTROL,PBM_SETRANGE32,RB_SETBANDINFOA,SB_GETPARTS,TB_MARKBUTTON,TBM_SETRANGE,TTM_NEWTOOLRECTA,WM_PSD_YAFULLPAGERECT" },
                { 00001031, "CBEM_GETEDITCONTROL,PBM_GETRANGE,RB_SETPARENT,SB_GETBORDERS,TBM_SETRANGEMIN,TTM_RELAYEVENT" },
                { 00001032, "CBEM_SETEXSTYLE,PBM_GETPOS,RB_HITTEST,SB_SETMINHEIGHT,TBM_SETRANGEMAX,TTM_GETTOOLINFOA" },
                { 00001033, "CBEM_GETEXSTYLE,CBEM_GETEXTENDEDSTYLE,PBM_SETBARCOLOR,RB_GETRECT,SB_SIMPLE,TB_ISBUTTONENABLED,TBM_CLEARTICS,TTM_SETTOOLINFOA" },
                { 00001034, "CBEM_HASEDITCHANGED,RB_INSERTBANDW,SB_GETRECT,TB_ISBUTTONCHECKED,TBM_SETSEL,TTM_HITTESTA,WIZ_QUERYNUMPAGES" },
                { 00001035, "CBEM_INSERTITEMW,RB_SETBANDINFOW,SB_SETTEXTW,TB_ISBUTTONPRESSED,TBM_SETSELSTART,TTM_GETTEXTA,WIZ_NEXT" },
                { 00001036, "CBEM_SETITEMW,RB_GETBANDCOUNT,SB_GETTEXTLENGTHW,TB_ISBUTTONHIDDEN,TBM_SETSELEND,TTM_UPDATETIPTEXTA,WIZ_PREV" },
                { 00001037, "CBEM_GETITEMW,RB_GETROWCOUNT,SB_GETTEXTW,TB_ISBUTTONINDETERMINATE,TTM_GETTOOLCOUNT" },
                { 00001038, "CBEM_SETEXTENDEDSTYLE,RB_GETROWHEIGHT,SB_ISSIMPLE,TB_ISBUTTONHIGHLIGHTED,TBM_GETPTICS,TTM_ENUMTOOLSA" },
                { 00001039, "SB_SETICON,TBM_GETTICPOS,TTM_GETCURRENTTOOLA" },
                { 00001040, "RB_IDTOINDEX,SB_SETTIPTEXTA,TBM_GETNUMTICS,TTM_WINDOWFROMPOINT" },
                { 00001041, "RB_GETTOOLTIPS,SB_SETTIPTEXTW,TBM_GETSELSTART,TB_SETSTATE,TTM_TRACKACTIVATE" },
                { 00001042, "RB_SETTOOLTIPS,SB_GETTIPTEXTA,TB_GETSTATE,TBM_GETSELEND,TTM_TRACKPOSITION" },
                { 00001043, "RB_SETBKCOLOR,SB_GETTIPTEXTW,TB_ADDBITMAP,TBM_CLEARSEL,TTM_SETTIPBKCOLOR" },
                { 00001044, "RB_GETBKCOLOR,SB_GETICON,TB_ADDBUTTONSA,TBM_SETTICFREQ,TTM_SETTIPTEXTCOLOR" },
                { 00001045, "RB_SETTEXTCOLOR,TB_INSERTBUTTONA,TBM_SETPAGESIZE,TTM_GETDELAYTIME" },
                { 00001046, "RB_GETTEXTCOLOR,TB_DELETEBUTTON,TBM_GETPAGESIZE,TTM_GETTIPBKCOLOR" },
                { 00001047, "RB_SIZETORECT,TB_GETBUTTON,TBM_SETLINESIZE,TTM_GETTIPTEXTCOLOR" },
                { 00001048, "RB_BEGINDRAG,TB_BUTTONCOUNT,TBM_GETLINESIZE,TTM_SETMAXTIPWIDTH" },
                { 00001049, "RB_ENDDRAG,TB_COMMANDTOINDEX,TBM_GETTHUMBRECT,TTM_GETMAXTIPWIDTH" },
                { 00001050, "RB_DRAGMOVE,TBM_GETCHANNELRECT,TB_SAVERESTOREA,TTM_SETMARGIN" },
                { 00001051, "RB_GETBARHEIGHT,TB_CUSTOMIZE,TBM_SETTHUMBLENGTH,TTM_GETMARGIN" },
                { 00001052, "RB_GETBANDINFOW,TB_ADDSTRINGA,TBM_GETTHUMBLENGTH,TTM_POP" },
                { 00001053, "RB_GETBANDINFOA,TB_GETITEMRECT,TBM_SETTOOLTIPS,TTM_UPDATE" },
                { 00001054, "RB_MINIMIZEBAND,TB_BUTTONSTRUCTSIZE,TBM_GETTOOLTIPS,TTM_GETBUBBLESIZE" },
                { 00001055, "RB_MAXIMIZEBAND,TBM_SETTIPSIDE,TB_SETBUTTONSIZE,TTM_ADJUSTRECT" },
                { 00001056, "TBM_SETBUDDY,TB_SETBITMAPSIZE,TTM_SETTITLEA" },
                { 00001057, "MSG_FTS_JUMP_VA,TB_AUTOSIZE,TBM_GETBUDDY,TTM_SETTITLEW" },
                { 00001058, "RB_GETBANDBORDERS" },
                { 00001059, "MSG_FTS_JUMP_QWORD,RB_SHOWBAND,TB_GETTOOLTIPS" },
                { 00001060, "MSG_REINDEX_REQUEST,TB_SETTOOLTIPS" },
                { 00001061, "MSG_FTS_WHERE_IS_IT,RB_SETPALETTE,TB_SETPARENT" },
                { 00001062, "RB_GETPALETTE" },
                { 00001063, "RB_MOVEBAND,TB_SETROWS" },
                { 00001064, "TB_GETROWS" },
                { 00001065, "TB_GETBITMAPFLAGS" },
                { 00001066, "TB_SETCMDID" },
                { 00001067, "RB_PUSHCHEVRON,TB_CHANGEBITMAP" },
                { 00001068, "TB_GETBITMAP" },
                { 00001069, "MSG_GET_DEFFONT,TB_GETBUTTONTEXTA" },
                { 00001070, "TB_REPLACEBITMAP" },
                { 00001071, "TB_SETINDENT" },
                { 00001072, "TB_SETIMAGELIST" },
                { 00001073, "TB_GETIMAGELIST" },
                { 00001074, "TB_LOADIMAGES,EM_CANPASTE,TTM_ADDTOOLW" },
                { 00001075, "EM_DISPLAYBAND,TB_GETRECT,TTM_DELTOOLW" },
                { 00001076, "EM_EXGETSEL,TB_SETHOTIMAGELIST,TTM_NEWTOOLRECTW" },
                { 00001077, "EM_EXLIMITTEXT,TB_GETHOTIMAGELIST,TTM_GETTOOLINFOW" },
                { 00001078, "EM_EXLINEFROMCHAR,TB_SETDISABLEDIMAGELIST,TTM_SETTOOLINFOW" },
                { 00001079, "EM_EXSETSEL,TB_GETDISABLEDIMAGELIST,TTM_HITTESTW" },
                { 00001080, "EM_FINDTEXT,TB_SETSTYLE,TTM_GETTEXTW" },
                { 00001081, "EM_FORMATRANGE,TB_GETSTYLE,TTM_UPDATETIPTEXTW" },
                { 00001082, "EM_GETCHARFORMAT,TB_GETBUTTONSIZE,TTM_ENUMTOOLSW" },
                { 00001083, "EM_GETEVENTMASK,TB_SETBUTTONWIDTH,TTM_GETCURRENTTOOLW" },
                { 00001084, "EM_GETOLEINTERFACE,TB_SETMAXTEXTROWS" },
                { 00001085, "EM_GETPARAFORMAT,TB_GETTEXTROWS" },
                { 00001086, "EM_GETSELTEXT,TB_GETOBJECT" },
                { 00001087, "EM_HIDESELECTION,TB_GETBUTTONINFOW" },
                { 00001088, "EM_PASTESPECIAL,TB_SETBUTTONINFOW" },
                { 00001089, "EM_REQUESTRESIZE,TB_GETBUTTONINFOA" },
                { 00001090, "EM_SELECTIONTYPE,TB_SETBUTTONINFOA" },
                { 00001091, "EM_SETBKGNDCOLOR,TB_INSERTBUTTONW" },
                { 00001092, "EM_SETCHARFORMAT,TB_ADDBUTTONSW" },
                { 00001093, "EM_SETEVENTMASK,TB_HITTEST" },
                { 00001094, "EM_SETOLECALLBACK,TB_SETDRAWTEXTFLAGS" },
                { 00001095, "EM_SETPARAFORMAT,TB_GETHOTITEM" },
                { 00001096, "EM_SETTARGETDEVICE,TB_SETHOTITEM" },
                { 00001097, "EM_STREAMIN,TB_SETANCHORHIGHLIGHT" },
                { 00001098, "EM_STREAMOUT,TB_GETANCHORHIGHLIGHT" },
                { 00001099, "EM_GETTEXTRANGE,TB_GETBUTTONTEXTW" },
                { 00001100, "EM_FINDWORDBREAK,TB_SAVERESTOREW" },
                { 00001101, "EM_SETOPTIONS,TB_ADDSTRINGW" },
                { 00001102, "EM_GETOPTIONS,TB_MAPACCELERATORA" },
                { 00001103, "EM_FINDTEXTEX,TB_GETINSERTMARK" },
                { 00001104, "EM_GETWORDBREAKPROCEX,TB_SETINSERTMARK" },
                { 00001105, "EM_SETWORDBREAKPROCEX,TB_INSERTMARKHITTEST" },
                { 00001106, "EM_SETUNDOLIMIT,TB_MOVEBUTTON" },
                { 00001107, "TB_GETMAXSIZE" },
                { 00001108, "EM_REDO,TB_SETEXTENDEDSTYLE" },
                { 00001109, "EM_CANREDO,TB_GETEXTENDEDSTYLE" },
                { 00001110, "EM_GETUNDONAME,TB_GETPADDING" },
                { 00001111, "EM_GETREDONAME,TB_SETPADDING" },
                { 00001112, "EM_STOPGROUPTYPING,TB_SETINSERTMARKCOLOR" },
                { 00001113, "EM_SETTEXTMODE,TB_GETINSERTMARKCOLOR" },
                { 00001114, "EM_GETTEXTMODE,TB_MAPACCELERATORW" },
                { 00001115, "EM_AUTOURLDETECT,TB_GETSTRINGW" },
                { 00001116, "EM_GETAUTOURLDETECT,TB_GETSTRINGA" },
                { 00001117, "EM_SETPALETTE" },
                { 00001118, "EM_GETTEXTEX" },
                { 00001119, "EM_GETTEXTLENGTHEX" },
                { 00001120, "EM_SHOWSCROLLBAR" },
                { 00001121, "EM_SETTEXTEX" },
                { 00001123, "TAPI_REPLY" },
                { 00001124, "ACM_OPENA,BFFM_SETSTATUSTEXTA,CDM_FIRST,CDM_GETSPEC,EM_SETPUNCTUATION,IPM_CLEARADDRESS,WM_CAP_UNICODE_START" },
                { 00001125, "ACM_PLAY,BFFM_ENABLEOK,CDM_GETFILEPATH,EM_GETPUNCTUATION,IPM_SETADDRESS,PSM_SETCURSEL,UDM_SETRANGE,WM_CHOOSEFONT_SETLOGFONT" },
                { 00001126, "ACM_STOP,BFFM_SETSELECTIONA,CDM_GETFOLDERPATH,EM_SETWORDWRAPMODE,IPM_GETADDRESS,PSM_REMOVEPAGE,UDM_GETRANGE,WM_CAP_SET_CALLBACK_ERRORW,WM_CHOOSEFONT_SETFLAGS" },
                { 00001127, "ACM_OPENW,BFFM_SETSELECTIONW,CDM_GETFOLDERIDLIST,EM_GETWORDWRAPMODE,IPM_SETRANGE,PSM_ADDPAGE,UDM_SETPOS,WM_CAP_SET_CALLBACK_STATUSW" },
                { 00001128, "BFFM_SETSTATUSTEXTW,CDM_SETCONTROLTEXT,EM_SETIMECOLOR,IPM_SETFOCUS,PSM_CHANGED,UDM_GETPOS" },
                { 00001129, "CDM_HIDECONTROL,EM_GETIMECOLOR,IPM_ISBLANK,PSM_RESTARTWINDOWS,UDM_SETBUDDY" },
                { 00001130, "CDM_SETDEFEXT,EM_SETIMEOPTIONS,PSM_REBOOTSYSTEM,UDM_GETBUDDY" },
                { 00001131, "EM_GETIMEOPTIONS,PSM_CANCELTOCLOSE,UDM_SETACCEL" },
                { 00001132, "EM_CONVPOSITION,EM_CONVPOSITION,PSM_QUERYSIBLINGS,UDM_GETACCEL" },
                { 00001133, "MCIWNDM_GETZOOM,PSM_UNCHANGED,UDM_SETBASE" },
                { 00001134, "PSM_APPLY,UDM_GETBASE" },
                { 00001135, "PSM_SETTITLEA,UDM_SETRANGE32" },
                { 00001136, "PSM_SETWIZBUTTONS,UDM_GETRANGE32,WM_CAP_DRIVER_GET_NAMEW" },
                { 00001137, "PSM_PRESSBUTTON,UDM_SETPOS32,WM_CAP_DRIVER_GET_VERSIONW" },
                { 00001138, "PSM_SETCURSELID,UDM_GETPOS32" },
                { 00001139, "PSM_SETFINISHTEXTA" },
                { 00001140, "PSM_GETTABCONTROL" },
                { 00001141, "PSM_ISDIALOGMESSAGE" },
                { 00001142, "MCIWNDM_REALIZE,PSM_GETCURRENTPAGEHWND" },
                { 00001143, "MCIWNDM_SETTIMEFORMATA,PSM_INSERTPAGE" },
                { 00001144, "EM_SETLANGOPTIONS,MCIWNDM_GETTIMEFORMATA,PSM_SETTITLEW,WM_CAP_FILE_SET_CAPTURE_FILEW" },
                { 00001145, "EM_GETLANGOPTIONS,MCIWNDM_VALIDATEMEDIA,PSM_SETFINISHTEXTW,WM_CAP_FILE_GET_CAPTURE_FILEW" },
                { 00001146, "EM_GETIMECOMPMODE" },
                { 00001147, "EM_FINDTEXTW,MCIWNDM_PLAYTO,WM_CAP_FILE_SAVEASW" },
                { 00001148, "EM_FINDTEXTEXW,MCIWNDM_GETFILENAMEA" },
                { 00001149, "EM_RECONVERSION,MCIWNDM_GETDEVICEA,PSM_SETHEADERTITLEA,WM_CAP_FILE_SAVEDIBW" },
                { 00001150, "EM_SETIMEMODEBIAS,MCIWNDM_GETPALETTE,PSM_SETHEADERTITLEW" },
                { 00001151, "EM_GETIMEMODEBIAS,MCIWNDM_SETPALETTE,PSM_SETHEADERSUBTITLEA" },
                { 00001152, "MCIWNDM_GETERRORA,PSM_SETHEADERSUBTITLEW" },
                { 00001153, "PSM_HWNDTOINDEX" },
                { 00001154, "PSM_INDEXTOHWND" },
                { 00001155, "MCIWNDM_SETINACTIVETIMER,PSM_PAGETOINDEX" },
                { 00001156, "PSM_INDEXTOPAGE" },
                { 00001157, "DL_BEGINDRAG,MCIWNDM_GETINACTIVETIMER,PSM_IDTOINDEX" },
                { 00001158, "DL_DRAGGING,PSM_INDEXTOID" },
                { 00001159, "DL_DROPPED,PSM_GETRESULT" },
                { 00001160, "DL_CANCELDRAG,PSM_RECALCPAGESIZES" },
                { 00001164, "MCIWNDM_GET_SOURCE" },
                { 00001165, "MCIWNDM_PUT_SOURCE" },
                { 00001166, "MCIWNDM_GET_DEST" },
                { 00001167, "MCIWNDM_PUT_DEST" },
                { 00001168, "MCIWNDM_CAN_PLAY" },
                { 00001169, "MCIWNDM_CAN_WINDOW" },
                { 00001170, "MCIWNDM_CAN_RECORD" },
                { 00001171, "MCIWNDM_CAN_SAVE" },
                { 00001172, "MCIWNDM_CAN_EJECT" },
                { 00001173, "MCIWNDM_CAN_CONFIG" },
                { 00001174, "IE_GETINK,IE_MSGFIRST,MCIWNDM_PALETTEKICK" },
                { 00001175, "IE_SETINK" },
                { 00001176, "IE_GETPENTIP" },
                { 00001177, "IE_SETPENTIP" },
                { 00001178, "IE_GETERASERTIP" },
                { 00001179, "IE_SETERASERTIP" },
                { 00001180, "IE_GETBKGND" },
                { 00001181, "IE_SETBKGND" },
                { 00001182, "IE_GETGRIDORIGIN" },
                { 00001183, "IE_SETGRIDORIGIN" },
                { 00001184, "IE_GETGRIDPEN" },
                { 00001185, "IE_SETGRIDPEN" },
                { 00001186, "IE_GETGRIDSIZE" },
                { 00001187, "IE_SETGRIDSIZE" },
                { 00001188, "IE_GETMODE" },
                { 00001189, "IE_SETMODE" },
                { 00001190, "IE_GETINKRECT,WM_CAP_SET_MCI_DEVICEW" },
                { 00001191, "WM_CAP_GET_MCI_DEVICEW" },
                { 00001204, "WM_CAP_PAL_OPENW" },
                { 00001205, "WM_CAP_PAL_SAVEW" },
                { 00001208, "IE_GETAPPDATA" },
                { 00001209, "IE_SETAPPDATA" },
                { 00001210, "IE_GETDRAWOPTS" },
                { 00001211, "IE_SETDRAWOPTS" },
                { 00001212, "IE_GETFORMAT" },
                { 00001213, "IE_SETFORMAT" },
                { 00001214, "IE_GETINKINPUT" },
                { 00001215, "IE_SETINKINPUT" },
                { 00001216, "IE_GETNOTIFY" },
                { 00001217, "IE_SETNOTIFY" },
                { 00001218, "IE_GETRECOG" },
                { 00001219, "IE_SETRECOG" },
                { 00001220, "IE_GETSECURITY" },
                { 00001221, "IE_SETSECURITY" },
                { 00001222, "IE_GETSEL" },
                { 00001223, "IE_SETSEL" },
                { 00001224, "CDM_LAST,EM_SETBIDIOPTIONS,IE_DOCOMMAND,MCIWNDM_NOTIFYMODE" },
                { 00001225, "EM_GETBIDIOPTIONS,IE_GETCOMMAND" },
                { 00001226, "EM_SETTYPOGRAPHYOPTIONS,IE_GETCOUNT" },
                { 00001227, "EM_GETTYPOGRAPHYOPTIONS,IE_GETGESTURE,MCIWNDM_NOTIFYMEDIA" },
                { 00001228, "EM_SETEDITSTYLE,IE_GETMENU" },
                { 00001229, "EM_GETEDITSTYLE,IE_GETPAINTDC,MCIWNDM_NOTIFYERROR" },
                { 00001230, "IE_GETPDEVENT" },
                { 00001231, "IE_GETSELCOUNT" },
                { 00001232, "IE_GETSELITEMS" },
                { 00001233, "IE_GETSTYLE" },
                { 00001243, "MCIWNDM_SETTIMEFORMATW" },
                { 00001244, "EM_OUTLINE,MCIWNDM_GETTIMEFORMATW" },
                { 00001245, "EM_GETSCROLLPOS" },
                { 00001246, "EM_SETSCROLLPOS,EM_SETSCROLLPOS" },
                { 00001247, "EM_SETFONTSIZE" },
                { 00001248, "EM_GETZOOM,MCIWNDM_GETFILENAMEW" },
                { 00001249, "EM_SETZOOM,MCIWNDM_GETDEVICEW" },
                { 00001250, "EM_GETVIEWKIND" },
                { 00001251, "EM_SETVIEWKIND" },
                { 00001252, "EM_GETPAGE,MCIWNDM_GETERRORW" },
                { 00001253, "EM_SETPAGE" },
                { 00001254, "EM_GETHYPHENATEINFO" },
                { 00001255, "EM_SETHYPHENATEINFO" },
                { 00001259, "EM_GETPAGEROTATE" },
                { 00001260, "EM_SETPAGEROTATE" },
                { 00001261, "EM_GETCTFMODEBIAS" },
                { 00001262, "EM_SETCTFMODEBIAS" },
                { 00001264, "EM_GETCTFOPENSTATUS" },
                { 00001265, "EM_SETCTFOPENSTATUS" },
                { 00001266, "EM_GETIMECOMPTEXT" },
                { 00001267, "EM_ISIME" },
                { 00001268, "EM_GETIMEPROPERTY" },
                { 00001293, "EM_GETQUERYRTFOBJ" },
                { 00001294, "EM_SETQUERYRTFOBJ" },
                { 00001536, "FM_GETFOCUS" },
                { 00001537, "FM_GETDRIVEINFOA" },
                { 00001538, "FM_GETSELCOUNT" },
                { 00001539, "FM_GETSELCOUNTLFN" },
                { 00001540, "FM_GETFILESELA" },
                { 00001541, "FM_GETFILESELLFNA" },
                { 00001542, "FM_REFRESH_WINDOWS" },
                { 00001543, "FM_RELOAD_EXTENSIONS" },
                { 00001553, "FM_GETDRIVEINFOW" },
                { 00001556, "FM_GETFILESELW" },
                { 00001557, "FM_GETFILESELLFNW" },
                { 00001625, "WLX_WM_SAS" },
                { 00002024, "SM_GETSELCOUNT,UM_GETSELCOUNT,WM_CPL_LAUNCH" },
                { 00002025, "SM_GETSERVERSELA,UM_GETUSERSELA,WM_CPL_LAUNCHED" },
                { 00002026, "SM_GETSERVERSELW,UM_GETUSERSELW" },
                { 00002027, "SM_GETCURFOCUSA,UM_GETGROUPSELA" },
                { 00002028, "SM_GETCURFOCUSW,UM_GETGROUPSELW" },
                { 00002029, "SM_GETOPTIONS,UM_GETCURFOCUSA" },
                { 00002030, "UM_GETCURFOCUSW" },
                { 00002031, "UM_GETOPTIONS" },
                { 00002032, "UM_GETOPTIONS2" },
                { 00004096, "LVM_FIRST,LVM_GETBKCOLOR" },
                { 00004097, "LVM_SETBKCOLOR" },
                { 00004098, "LVM_GETIMAGELIST" },
                { 00004099, "LVM_SETIMAGELIST" },
                { 00004100, "LVM_GETITEMCOUNT" },
                { 00004101, "LVM_GETITEMA" },
                { 00004102, "LVM_SETITEMA" },
                { 00004103, "LVM_INSERTITEMA" },
                { 00004104, "LVM_DELETEITEM" },
                { 00004105, "LVM_DELETEALLITEMS" },
                { 00004106, "LVM_GETCALLBACKMASK" },
                { 00004107, "LVM_SETCALLBACKMASK" },
                { 00004108, "LVM_GETNEXTITEM" },
                { 00004109, "LVM_FINDITEMA" },
                { 00004110, "LVM_GETITEMRECT" },
                { 00004111, "LVM_SETITEMPOSITION" },
                { 00004112, "LVM_GETITEMPOSITION" },
                { 00004113, "LVM_GETSTRINGWIDTHA" },
                { 00004114, "LVM_HITTEST" },
                { 00004115, "LVM_ENSUREVISIBLE" },
                { 00004116, "LVM_SCROLL" },
                { 00004117, "LVM_REDRAWITEMS" },
                { 00004118, "LVM_ARRANGE" },
                { 00004119, "LVM_EDITLABELA" },
                { 00004120, "LVM_GETEDITCONTROL" },
                { 00004121, "LVM_GETCOLUMNA" },
                { 00004122, "LVM_SETCOLUMNA" },
                { 00004123, "LVM_INSERTCOLUMNA" },
                { 00004124, "LVM_DELETECOLUMN" },
                { 00004125, "LVM_GETCOLUMNWIDTH" },
                { 00004126, "LVM_SETCOLUMNWIDTH" },
                { 00004127, "LVM_GETHEADER" },
                { 00004129, "LVM_CREATEDRAGIMAGE" },
                { 00004130, "LVM_GETVIEWRECT" },
                { 00004131, "LVM_GETTEXTCOLOR" },
                { 00004132, "LVM_SETTEXTCOLOR" },
                { 00004133, "LVM_GETTEXTBKCOLOR" },
                { 00004134, "LVM_SETTEXTBKCOLOR" },
                { 00004135, "LVM_GETTOPINDEX" },
                { 00004136, "LVM_GETCOUNTPERPAGE" },
                { 00004137, "LVM_GETORIGIN" },
                { 00004138, "LVM_UPDATE" },
                { 00004139, "LVM_SETITEMSTATE" },
                { 00004140, "LVM_GETITEMSTATE" },
                { 00004141, "LVM_GETITEMTEXTA" },
                { 00004142, "LVM_SETITEMTEXTA" },
                { 00004143, "LVM_SETITEMCOUNT" },
                { 00004144, "LVM_SORTITEMS" },
                { 00004145, "LVM_SETITEMPOSITION32" },
                { 00004146, "LVM_GETSELECTEDCOUNT" },
                { 00004147, "LVM_GETITEMSPACING" },
                { 00004148, "LVM_GETISEARCHSTRINGA" },
                { 00004149, "LVM_SETICONSPACING" },
                { 00004150, "LVM_SETEXTENDEDLISTVIEWSTYLE" },
                { 00004151, "LVM_GETEXTENDEDLISTVIEWSTYLE" },
                { 00004152, "LVM_GETSUBITEMRECT" },
                { 00004153, "LVM_SUBITEMHITTEST" },
                { 00004154, "LVM_SETCOLUMNORDERARRAY" },
                { 00004155, "LVM_GETCOLUMNORDERARRAY" },
                { 00004156, "LVM_SETHOTITEM" },
                { 00004157, "LVM_GETHOTITEM" },
                { 00004158, "LVM_SETHOTCURSOR" },
                { 00004159, "LVM_GETHOTCURSOR" },
                { 00004160, "LVM_APPROXIMATEVIEWRECT" },
                { 00004161, "LVM_SETWORKAREAS" },
                { 00004162, "LVM_GETSELECTIONMARK" },
                { 00004163, "LVM_SETSELECTIONMARK" },
                { 00004164, "LVM_SETBKIMAGEA" },
                { 00004165, "LVM_GETBKIMAGEA" },
                { 00004166, "LVM_GETWORKAREAS" },
                { 00004167, "LVM_SETHOVERTIME" },
                { 00004168, "LVM_GETHOVERTIME" },
                { 00004169, "LVM_GETNUMBEROFWORKAREAS" },
                { 00004170, "LVM_SETTOOLTIPS" },
                { 00004171, "LVM_GETITEMW" },
                { 00004172, "LVM_SETITEMW" },
                { 00004173, "LVM_INSERTITEMW" },
                { 00004174, "LVM_GETTOOLTIPS" },
                { 00004179, "LVM_FINDITEMW" },
                { 00004183, "LVM_GETSTRINGWIDTHW" },
                { 00004191, "LVM_GETCOLUMNW" },
                { 00004192, "LVM_SETCOLUMNW" },
                { 00004193, "LVM_INSERTCOLUMNW" },
                { 00004211, "LVM_GETITEMTEXTW" },
                { 00004212, "LVM_SETITEMTEXTW" },
                { 00004213, "LVM_GETISEARCHSTRINGW" },
                { 00004214, "LVM_EDITLABELW" },
                { 00004235, "LVM_GETBKIMAGEW" },
                { 00004236, "LVM_SETSELECTEDCOLUMN" },
                { 00004237, "LVM_SETTILEWIDTH" },
                { 00004238, "LVM_SETVIEW" },
                { 00004239, "LVM_GETVIEW" },
                { 00004241, "LVM_INSERTGROUP" },
                { 00004243, "LVM_SETGROUPINFO" },
                { 00004245, "LVM_GETGROUPINFO" },
                { 00004246, "LVM_REMOVEGROUP" },
                { 00004247, "LVM_MOVEGROUP" },
                { 00004250, "LVM_MOVEITEMTOGROUP" },
                { 00004251, "LVM_SETGROUPMETRICS" },
                { 00004252, "LVM_GETGROUPMETRICS" },
                { 00004253, "LVM_ENABLEGROUPVIEW" },
                { 00004254, "LVM_SORTGROUPS" },
                { 00004255, "LVM_INSERTGROUPSORTED" },
                { 00004256, "LVM_REMOVEALLGROUPS" },
                { 00004257, "LVM_HASGROUP" },
                { 00004258, "LVM_SETTILEVIEWINFO" },
                { 00004259, "LVM_GETTILEVIEWINFO" },
                { 00004260, "LVM_SETTILEINFO" },
                { 00004261, "LVM_GETTILEINFO" },
                { 00004262, "LVM_SETINSERTMARK" },
                { 00004263, "LVM_GETINSERTMARK" },
                { 00004264, "LVM_INSERTMARKHITTEST" },
                { 00004265, "LVM_GETINSERTMARKRECT" },
                { 00004266, "LVM_SETINSERTMARKCOLOR" },
                { 00004267, "LVM_GETINSERTMARKCOLOR" },
                { 00004269, "LVM_SETINFOTIP" },
                { 00004270, "LVM_GETSELECTEDCOLUMN" },
                { 00004271, "LVM_ISGROUPVIEWENABLED" },
                { 00004272, "LVM_GETOUTLINECOLOR" },
                { 00004273, "LVM_SETOUTLINECOLOR" },
                { 00004275, "LVM_CANCELEDITLABEL" },
                { 00004276, "LVM_MAPINDEXTOID" },
                { 00004277, "LVM_MAPIDTOINDEX" },
                { 00004278, "LVM_ISITEMVISIBLE" },
                { 00008192, "OCM__BASE" },
                { 00008197, "LVM_SETUNICODEFORMAT" },
                { 00008198, "LVM_GETUNICODEFORMAT" },
                { 00008217, "OCM_CTLCOLOR" },
                { 00008235, "OCM_DRAWITEM" },
                { 00008236, "OCM_MEASUREITEM" },
                { 00008237, "OCM_DELETEITEM" },
                { 00008238, "OCM_VKEYTOITEM" },
                { 00008239, "OCM_CHARTOITEM" },
                { 00008249, "OCM_COMPAREITEM" },
                { 00008270, "OCM_NOTIFY" },
                { 00008465, "OCM_COMMAND" },
                { 00008468, "OCM_HSCROLL" },
                { 00008469, "OCM_VSCROLL" },
                { 00008498, "OCM_CTLCOLORMSGBOX" },
                { 00008499, "OCM_CTLCOLOREDIT" },
                { 00008500, "OCM_CTLCOLORLISTBOX" },
                { 00008501, "OCM_CTLCOLORBTN" },
                { 00008502, "OCM_CTLCOLORDLG" },
                { 00008503, "OCM_CTLCOLORSCROLLBAR" },
                { 00008504, "OCM_CTLCOLORSTATIC" },
                { 00008720, "OCM_PARENTNOTIFY" },
                { 00032768, "WM_APP" },
                { 00052429, "WM_RASDIALEVENT" }
            };




    }
}

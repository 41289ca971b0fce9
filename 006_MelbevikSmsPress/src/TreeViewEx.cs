/*
 * Makes a top-level TreeView node bold or normal through the native tree-view control. It fills a
 * TVITEMEX, copies it into unmanaged memory and sends TVM_SETITEMW to the control's window.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace Melbevik.SmsPress
{
    public class TreeViewEx
    {
        private enum TVIFFlag
        {
            TVIF_STATE = 0x8,
            TVIF_HANDLE = 0x10,
        }

        private enum TVMessages
        {
            TV_FIRST = 0x1100,
            /// <summary>
            /// 0x1100 + 63 = 0x113F.
            /// </summary>
            TVM_SETITEMW = TV_FIRST + 63
        }

        private enum TVISState
        {
            TVIS_BOLD = 16,
        }

        [StructLayout(LayoutKind.Sequential)]
        private struct TVITEMEX
        {
            public TVIFFlag mask;
            public IntPtr hItem;
            public TVISState state;
            public TVISState stateMask;          
            public String pszText;
            public Int32 cchTextMax;             
            public Int32 iImage;                 
            public Int32 iSelectedImage;         
            public Int32 cChildren;              
            public IntPtr lParam;                
            public Int32 iIntegral;              
        }

        [DllImport("User32.dll")]
        private static extern Int32 SendMessage(IntPtr hWnd, TVMessages uMsg, Int32 wParam, IntPtr lParam);

        public static void SetNodeBoldMode(int index, TreeView treeView, bool isBold)
        {
            TVITEMEX tvi = new TVITEMEX();
            tvi.mask = TVIFFlag.TVIF_STATE | TVIFFlag.TVIF_HANDLE;
            // Indexes only the top-level Nodes collection; an index outside it throws before any
            // native memory is allocated.
            tvi.hItem = treeView.Nodes[index].Handle;
            tvi.state = isBold ? TVISState.TVIS_BOLD : 0;
            // The mask limits the change to the bold bit, so the node's other state bits stay as
            // they were.
            tvi.stateMask = TVISState.TVIS_BOLD;
            IntPtr ptrTVITEM = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(TVITEMEX)));
            Marshal.StructureToPtr(tvi, ptrTVITEM, false);
            // SendMessage returns only after the control has processed the message, so freeing the
            // buffer on the next line happens after the control has read it.
            SendMessage(treeView.Handle, TVMessages.TVM_SETITEMW, 0, ptrTVITEM);
            Marshal.FreeHGlobal(ptrTVITEM);
        }
    }
}

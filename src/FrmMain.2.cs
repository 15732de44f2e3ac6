/*
 * Turns button events from a HID mouse into synthetic Windows input, and handles the form's
 * startup and shutdown. KeyFunctionPress and KeyFunctionRelease run as a pair for one device
 * button: the press injects mouse buttons, key chords, wheel or horizontal-scroll messages, or
 * shell commands, and the release lifts whatever the press left held down. Both pick the action
 * from keyFuction and, for Media_Center, from the per-button slot _conKeyVar[20 + keyN].
 * Horizontal scrolling climbs from the window under the cursor to its top-level ancestor and sends
 * scroll messages where window styles match stored values. Loading the form runs Startup and
 * starts timerDriver; closing it runs Shutdown, which stops the worker thread, saves settings to
 * mouse.dat and closes the HID handles.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Diagnostics;
using System.Threading;
using System.Reflection;
using System.Windows.Forms;

namespace GenericHid
{
	public partial class FrmMain : System.Windows.Forms.Form
	{
        #region "keys function"
        /// <summary>
        /// Undoes the held part of a press that KeyFunctionPress made for the same keyFuction and
        /// keyN. Button actions send the matching up event at the current pointer position, and
        /// modifier-style cases send a key-up for the key the press left down. Cases whose press
        /// already sent a complete action do nothing here: double click, both scrolls, Hot_Key,
        /// most Media_Center actions and User_Macro. Any exception is swallowed.
        /// </summary>
        public void KeyFunctionRelease(int keyFuction, int keyN)
        {

            try
            {


                switch (keyFuction)
                {
                    case (int)FileIO.KeyEnum.Mouse_LeftClick:
                        {
                            // Each button case reads the pointer position again at release time,
                            // so the up event lands where the pointer is now rather than where the
                            // press happened.
                            System.Drawing.Point myPos = new System.Drawing.Point();
                            FileIO.GetCursorPos(ref myPos);
                             // This left-button release pairs with the LEFTDOWN sent by
                             // KeyFunctionPress; without it the left button stays logically down.
                             FileIO.mouse_event( FileIO.MOUSEEVENTF_LEFTUP, myPos.X, myPos.Y, 0, 0);
                            break;
                        }
                    case (int)FileIO.KeyEnum.Mouse_RightClick:
                        {
                            System.Drawing.Point myPos = new System.Drawing.Point();
                            FileIO.GetCursorPos(ref myPos);
                            FileIO.mouse_event(FileIO.MOUSEEVENTF_RIGHTUP, myPos.X, myPos.Y, 0, 0);
                            break;
                        }
                    case (int)FileIO.KeyEnum.Mouse_MiddleClick:
                        {
                            System.Drawing.Point myPos = new System.Drawing.Point();
                            FileIO.GetCursorPos(ref myPos);
                            FileIO.mouse_event( FileIO.MOUSEEVENTF_MIDDLEUP, myPos.X, myPos.Y, 0, 0);
                            break;
                        }
                    // No release is needed: the press already sends two complete clicks.
                    case (int)FileIO.KeyEnum.Mouse_DoubleClick:
                        break;
                    case (int)FileIO.KeyEnum.Mouse_PageForward:
                        {
                            System.Drawing.Point myPos = new System.Drawing.Point();
                            FileIO.GetCursorPos(ref myPos);
                            // The mouseData value selects the X button and has to equal the value
                            // used at press time: 2 here, 1 for Mouse_PageBackward.
                            FileIO.mouse_event(FileIO.MOUSEEVENTF_XUP, myPos.X, myPos.Y, 2, 0);
                            break;
                        }
                    case (int)FileIO.KeyEnum.Mouse_PageBackward:
                        {
                            System.Drawing.Point myPos = new System.Drawing.Point();
                            FileIO.GetCursorPos(ref myPos);
                            FileIO.mouse_event(FileIO.MOUSEEVENTF_XUP, myPos.X, myPos.Y, 1, 0);
                            break;
                        }
                    // Both scroll cases send all their messages during the press, so nothing is
                    // sent here.
                    case (int)FileIO.KeyEnum.Mouse_Scroll:
                        break;
                    case (int)FileIO.KeyEnum.Mouse_ScrollUD:
                        break;
                    case (int)FileIO.KeyEnum.Media_Center:
                        {
                            // This reads the same slot KeyFunctionPress read. The slot has to hold
                            // the same action as at press time for the release to undo that press.
                            switch (_conKeyVar[(20) + keyN])
                            {

                                case (int)KeyAction.Window_SwitchWindows:
                                    {
                                        // Lifts the two keys that KeyFunctionPress left down for
                                        // window switching, starting with 18 (Alt), which ends the
                                        // hold begun at press time.
                                        if (IsWindows8Later)
                                        {
                                            //Windows 8.0-8.1
                                            //ALT
                                            FileIO.keybd_event(18, FileIO.MapVirtualKey(18, 0), FileIO.KEYEVENTF_KEYUP, 0);
                                            //ESC
                                            FileIO.keybd_event(27, FileIO.MapVirtualKey(27, 0), FileIO.KEYEVENTF_KEYUP, 0);
                                            // After the key-ups, ShowWindow is called on whichever
                                            // window is now in the foreground.
                                            int x = ShowWindow(GetForegroundWindow(), (int)1);
                                        }
                                        else {
                                            FileIO.keybd_event(18, FileIO.MapVirtualKey(18, 0), FileIO.KEYEVENTF_KEYUP, 0);
                                            FileIO.keybd_event(9, FileIO.MapVirtualKey(9, 0), FileIO.KEYEVENTF_KEYUP, 0);
                                        }
                                        break;
                                    }
                                // The macro replays its whole down/up sequence at press time, so
                                // there is nothing to release.
                                case (int)KeyAction.User_Macro:
                                    break;



                            }
                            break;
                        }
                    case (int)FileIO.KeyEnum.Keyboard:
                        {
                            // Lifts key 18, which the Keyboard press holds down for as long as the
                            // device button is held.
                            FileIO.keybd_event(18, FileIO.MapVirtualKey(18, 0), FileIO.KEYEVENTF_KEYUP, 0);
                            break;
                        }
                    case (int)FileIO.KeyEnum.AP_Mouse:
                        {
                            // Lifts key 17, held down by the AP_Mouse press.
                            FileIO.keybd_event(17, FileIO.MapVirtualKey(17, 0), FileIO.KEYEVENTF_KEYUP, 0);
                            break;
                        }
                    case (int)FileIO.KeyEnum.CPI:
                        {
                            // Lifts key 16, held down by the CPI press.
                            FileIO.keybd_event(16, FileIO.MapVirtualKey(16, 0), FileIO.KEYEVENTF_KEYUP, 0);
                            break;
                        }
                    case (int)FileIO.KeyEnum.No_Action:
                        {
                            // Same key as the No_Action press, which is also the 91 that
                            // Window_ShowDesktop wraps around its tap. The flags here add 0x2 to
                            // the press's 0x1, which ends the hold that press began.
                            FileIO.keybd_event(0x5B, FileIO.MapVirtualKey(0x5B, 0), 0x2 | 0x1, 0);

                            break;
                        }
                    case (int)FileIO.KeyEnum.Hot_Key:
                        break;
                }
            }
            catch (Exception ex)
            {

            }
        }

        /// <summary>
        /// Sends one absolute mouse input at the pointer's current position through SendInput. Both
        /// the left-down and left-up flags are set, so a single call gives a whole click. Worked
        /// scaling: on a 1920-pixel-wide screen with X = 960, dx = 960 * 65535 / 1919 = 32784 after
        /// integer division.
        /// </summary>
        public static void SendMouseClickDown()
        {
            System.Drawing.Point myPos = new System.Drawing.Point();
            FileIO.GetCursorPos(ref myPos);
             FileIO.MOUSEINPUT mInput = new FileIO.MOUSEINPUT()
            {
                // Absolute coordinates are normalized: 0 to 65535 across the primary screen.
                dx = myPos.X * 65535 / (Screen.PrimaryScreen.Bounds.Width - 1),
                dy = myPos.Y * 65535 / (Screen.PrimaryScreen.Bounds.Height - 1),
                mouseData = 0,
                dwFlags = FileIO.MOUSEEVENTF_ABSOLUTE | FileIO.MOUSEEVENTF_MOVE | FileIO.MOUSEEVENTF_LEFTDOWN | FileIO.MOUSEEVENTF_LEFTUP,
                time = 0,
               
            };

            // SendInput takes an array plus the size of one element. Marshal.SizeOf gives the size
            // so it matches the native layout of FileIO.INPUT.
            FileIO.INPUT[] inp = new FileIO.INPUT[] { new FileIO.INPUT() };
            inp[0].type = FileIO.SENDINPUT_MOUSE;
            inp[0].mi = mInput;


            // SendInput returns how many inputs it inserted. With one element, 0 means the click
            // was not delivered, and a message box says so.
            uint ret = FileIO.SendInput((uint)inp.Length, inp, Marshal.SizeOf(inp[0].GetType()));
            if (ret == 0)
            {
                MessageBox.Show("fail");
            }
        }
        /// <summary>
        /// Sends a left-button release on its own through SendInput. Unlike SendMouseClickDown it
        /// sets no ABSOLUTE or MOVE flag, so dx and dy hold raw pixel values and the pointer is not
        /// repositioned.
        /// </summary>
        public static void SendMouseClickUP()
        {
            System.Drawing.Point myPos = new System.Drawing.Point();
            FileIO.GetCursorPos(ref myPos);
            FileIO.MOUSEINPUT mInput = new FileIO.MOUSEINPUT()
            {
                dx = myPos.X,
                dy = myPos.Y,
              
                dwFlags = FileIO.MOUSEEVENTF_LEFTUP,
                time = 0,

            };

            FileIO.INPUT[] inp = new FileIO.INPUT[] { new FileIO.INPUT() };
            inp[0].type = FileIO.SENDINPUT_MOUSE;
            inp[0].mi = mInput;


            // As in SendMouseClickDown, a return of 0 means nothing was inserted.
            uint ret = FileIO.SendInput((uint)inp.Length, inp, Marshal.SizeOf(inp[0].GetType()));
            if (ret == 0)
            {
                MessageBox.Show("fail");
            }
        }




        /// <summary>
        /// Returns true when the process whose Id equals ID has a name containing name, PowerPoint
        /// or the fixed text POWERPNT. If no process has that Id, or its name matches none of them,
        /// the result is false. Both scroll branches of KeyFunctionPress call this with the ID
        /// filled in by GetWindowThreadProcessId, to choose between a horizontal wheel event and
        /// posted WM_HSCROLL messages.
        /// </summary>
        public bool IsEdge(string name,string PowerPoint,int ID)
        {

            bool iINT = false;
            Process pp;
            // Every running process is enumerated until a hit, so the cost grows with the number
            // of processes.
            foreach (var process in Process.GetProcesses())
            {
                pp = process;
                if (pp.Id == ID && pp.ProcessName.Contains(name))
                {
                    iINT = true;
                    break;
                }

                if (pp.Id == ID && (pp.ProcessName.Contains(PowerPoint) || pp.ProcessName.Contains("POWERPNT")))
                {
                    iINT = true;
                    break;
                }
            }

            return iINT;
        }
        /// <summary>
        /// Performs the action bound to a device button when it goes down. keyFuction selects the
        /// action family. For Media_Center the concrete action is _conKeyVar[20 + keyN], and for
        /// User_Macro the recorded keys come from krAllInOne[keyN]. Most cases finish the whole
        /// action here. Mouse buttons, X buttons, window switching and the Keyboard, AP_Mouse, CPI
        /// and No_Action cases leave something held down, which KeyFunctionRelease has to lift. Any
        /// exception is swallowed, so the action simply stops at the step that threw.
        /// </summary>
        public void KeyFunctionPress(int keyFuction, int keyN)
        {

            System.Drawing.Point myPos = new System.Drawing.Point();

            IntPtr tempHWND = default(IntPtr);
            IntPtr hHWND;
            IntPtr hParentWND;
            // Holds a style read with GWL_STYLE; it is masked to its low 32 bits before each
            // comparison.
            UInt64 lWinClass;
            // Starts true and is cleared once the first EXCEL07 child has been handled. That
            // limits the EXCEL07 batch to one and also skips the fallback scroll at the top of the
            // walk.
            bool bIsEXCEL = true;

            try
            {


                switch (keyFuction)
                {
                    case (int)FileIO.KeyEnum.Mouse_LeftClick:
                        {
                            FileIO.GetCursorPos(ref myPos);
                            FileIO.mouse_event( FileIO.MOUSEEVENTF_LEFTDOWN,myPos.X, myPos.Y, 0, 0);
                            break;
                        }
                    case (int)FileIO.KeyEnum.Mouse_RightClick:
                        {
                            FileIO.GetCursorPos(ref myPos);

                            FileIO.mouse_event( FileIO.MOUSEEVENTF_RIGHTDOWN, myPos.X, myPos.Y, 0, 0);
                            break;
                        }
                    case (int)FileIO.KeyEnum.Mouse_MiddleClick:
                        {
                            FileIO.GetCursorPos(ref myPos);
                            FileIO.mouse_event(FileIO.MOUSEEVENTF_MIDDLEDOWN, myPos.X, myPos.Y, 0, 0);
                            break;
                        }
                    case (int)FileIO.KeyEnum.Mouse_DoubleClick:
                        {
                            FileIO.GetCursorPos(ref myPos);
                            // Each call carries both the down and up flags, so two calls make two
                            // full clicks back to back.
                            FileIO.mouse_event(FileIO.MOUSEEVENTF_LEFTDOWN | FileIO.MOUSEEVENTF_LEFTUP, myPos.X, myPos.Y, 0, 0);
                            FileIO.mouse_event(FileIO.MOUSEEVENTF_LEFTDOWN | FileIO.MOUSEEVENTF_LEFTUP, myPos.X, myPos.Y, 0, 0);
                            break;
                        }
                    case (int)FileIO.KeyEnum.Mouse_PageForward:
                        {
                            FileIO.GetCursorPos(ref myPos);
                            // mouseData 2 selects the second X button; KeyFunctionRelease sends
                            // the matching up with the same value.
                            FileIO.mouse_event(FileIO.MOUSEEVENTF_XDOWN, myPos.X, myPos.Y, 2, 0);
                            break;
                        }
                    case (int)FileIO.KeyEnum.Mouse_PageBackward:
                        {
                            FileIO.GetCursorPos(ref myPos);
                            // mouseData 1 selects the first X button, paired with an up of 1 at
                            // release.
                            FileIO.mouse_event(FileIO.MOUSEEVENTF_XDOWN, myPos.X, myPos.Y, 1, 0);
                            break;
                        }
                    case (int)FileIO.KeyEnum.Mouse_Scroll:
                        {

                            FileIO.GetCursorPos(ref myPos);

                            // Scrolls horizontally, in the direction opposite to Mouse_ScrollUD,
                            // starting from the window under the pointer. edges keeps that
                            // starting window because tempHWND later moves up the parent chain.
                            tempHWND = FileIO.WindowFromPoint(myPos);
                             IntPtr edges = tempHWND;
                            int intkeyMouseScroll = 3;
                            // intkeyMouseScroll starts at 3 and is replaced by the system's
                            // wheel-scroll-chars setting. The result is stored in _conKeyVar[18]
                            // and sets how many message pairs each batch sends. For example, a
                            // setting of 3 sends three LINEUP/ENDSCROLL pairs, which is six posted
                            // messages.
                            FileIO.SystemParametersInfo(FileIO.SPI_GETWHEELSCROLLCHARS, 0, ref intkeyMouseScroll, 0);
                            _conKeyVar[18] = intkeyMouseScroll;
                            lWinClass = FileIO.GetWindowLong(tempHWND, FileIO.GWL_STYLE);
                            // Only the low 32 bits of the style are compared with IExplorer,
                            // HSCROLLBAR, EXCEL07 and MDCLIENT.
                            lWinClass &= (ulong)(0xffffffff);
                            if (lWinClass == IExplorer)
                            {
                                // When the starting window itself matches IExplorer, it receives
                                // the two messages with wParam 37 and fixed lParam values, once
                                // per counted step.
                                for (int i = 0; i < _conKeyVar[18]; i++)
                                {
                                   FileIO.SendMessage(tempHWND, MousseEvent_XUp, 37u, 21823489u);
                                   FileIO.SendMessage(tempHWND, FileIO.WM_KEYUP, 37u, 3243048961u);

                                }
                            }

                            // Climbs from the window under the pointer to its top-level ancestor.
                            // At each level every direct child is checked by style, and the
                            // messages go to the current level's window rather than to the child.
                            // The loop ends when GetParent yields zero. That also happens right
                            // after an EXCEL07 child is handled, because tempHWND is then set to
                            // zero.
                            while (true)
                            {
                                hHWND = FileIO.GetWindow(tempHWND, FileIO.GW_CHILD);
                                while (hHWND != IntPtr.Zero)
                                {
                                    lWinClass = FileIO.GetWindowLong(hHWND, FileIO.GWL_STYLE);
                                    lWinClass &= (ulong)(0xffffffff);
                                    if (lWinClass == IExplorer)
                                    {
                                        for (int i = 0; i < _conKeyVar[18]; i++)
                                        {
                                           FileIO.SendMessage(tempHWND, MousseEvent_XUp, 37u, 21823489u);
                                          FileIO.SendMessage(tempHWND, FileIO.WM_KEYUP, 37u, 3243048961u);

                                        }
                                    }
                                    // For a scroll-bar child, the messages go to the parent window
                                    // with the child's handle in lParam, so the parent treats them
                                    // as coming from that scroll bar. Every matching child at
                                    // every level gets its own batch.
                                    if (lWinClass == HSCROLLBAR)
                                    {
                                        for (int i = 0; i < _conKeyVar[18]; i++)
                                        {
                                           FileIO.PostMessage(tempHWND, FileIO.WM_HSCROLL, FileIO.SB_LINEUP, hHWND.ToInt32());
                                            FileIO.PostMessage(tempHWND, FileIO.WM_HSCROLL, FileIO.SB_ENDSCROLL, hHWND.ToInt32());

                                        }
                                    }

                                    // The first EXCEL07 child ends the whole walk. After one
                                    // batch, bIsEXCEL is cleared and both handles are zeroed,
                                    // which stops the inner loop, leads to the exit branch and
                                    // skips the fallback below.
                                    if (lWinClass == EXCEL07)
                                    {
                                        if (bIsEXCEL == true)
                                        {
                                            for (int i = 0; i < _conKeyVar[18]; i++)
                                            {
                                                FileIO.PostMessage(tempHWND, FileIO.WM_HSCROLL, FileIO.SB_LINEUP, hHWND.ToInt32());
                                                FileIO.PostMessage(tempHWND, FileIO.WM_HSCROLL, FileIO.SB_ENDSCROLL, hHWND.ToInt32());

                                            }
                                            bIsEXCEL = false;
                                            hHWND = IntPtr.Zero;
                                            tempHWND = IntPtr.Zero;
                                            break;
                                        }
                                    }

                                    // GW_HWNDNEXT moves to the next sibling; a zero result ends
                                    // the scan of this level.
                                    hHWND = FileIO.GetWindow(hHWND, FileIO.GW_HWNDNEXT);
                                }
                                hParentWND = FileIO.GetParent(tempHWND);

                                if (hParentWND != IntPtr.Zero)
                                {
                                    tempHWND = hParentWND;
                                }
                                // At the top of the chain, a fallback acts on the original window,
                                // but only if no EXCEL07 child was found and that window's style
                                // is not MDCLIENT. If its process passes IsEdge, a single negative
                                // horizontal wheel event is sent through mouse_event. Otherwise
                                // the counted WM_HSCROLL pairs are posted to that window.
                                if (hParentWND == IntPtr.Zero)
                                {
                                    if (bIsEXCEL == true)
                                    {
                                        lWinClass = FileIO.GetWindowLong(edges, FileIO.GWL_STYLE);
                                        // The ID filled in here is compared with Process.Id inside
                                        // IsEdge.
                                        GetWindowThreadProcessId(edges, out EdgeThreadID);
                                        // Windows with the MDCLIENT style are excluded, so nothing
                                        // is scrolled when the starting window has that style.
                                        if ((lWinClass & (ulong)(0xffffffff)) != MDCLIENT)
                                        {
                                            if (IsEdge("Edge", "PowerPoint", EdgeThreadID))
                                            {
                                                // mouse_event injects one wheel event as device
                                                // input, so it reaches whichever window takes input
                                                // rather than being addressed to edges.
                                                FileIO.mouse_event(FileIO.MOUSEEVENTF_HWHEEL, 0, 0, -FileIO.WHEEL_DELTA, 0);
                                            }
                                            else
                                            {
                                                for (int i = 0; i < _conKeyVar[18]; i++)
                                                {
                                                    // Here the window posts the scroll message to
                                                    // itself, with its own handle in lParam.
                                                    FileIO.PostMessage(edges, FileIO.WM_HSCROLL, FileIO.SB_LINEUP, edges.ToInt32());
                                                    FileIO.PostMessage(edges, FileIO.WM_HSCROLL, FileIO.SB_ENDSCROLL, edges.ToInt32());
                                                }
                                            }
                                        }
                                    }
                                    break;
                                }

                            }
                            break;
                        }
                    case (int)FileIO.KeyEnum.Mouse_ScrollUD:
                        {

                            // Mirror of Mouse_Scroll in the opposite direction: wParam 39 instead
                            // of 37, SB_LINEDOWN instead of SB_LINEUP, and a positive horizontal
                            // wheel delta in the fallback. A change to the walk has to be made in
                            // both cases to keep them symmetric.
                            FileIO.GetCursorPos(ref myPos);
                            tempHWND = FileIO.WindowFromPoint(myPos);
                            // Edgedown keeps the starting window for the fallback after tempHWND
                            // has climbed.
                            IntPtr Edgedown = tempHWND;
                            int intkeyMouseScrollDown = 3;
                            FileIO.SystemParametersInfo(FileIO.SPI_GETWHEELSCROLLCHARS, 0, ref intkeyMouseScrollDown, 0);
                            _conKeyVar[18] = intkeyMouseScrollDown;
                            lWinClass = FileIO.GetWindowLong(tempHWND, FileIO.GWL_STYLE);
                            lWinClass &= (ulong)(0xffffffff);

                            if (lWinClass == IExplorer)
                            {
                                for (int i = 0; i < _conKeyVar[18]; i++)
                                {
                                    FileIO.SendMessage(tempHWND, MousseEvent_XUp, 39u, 21823489u);
                                    FileIO.SendMessage(tempHWND, FileIO.WM_KEYUP, 39u, 3243048961u);

                                }
                            }

                            while (true)
                            {
                                hHWND = FileIO.GetWindow(tempHWND, FileIO.GW_CHILD);
                                while (hHWND != IntPtr.Zero)
                                {
                                    lWinClass = FileIO.GetWindowLong(hHWND, FileIO.GWL_STYLE);
                                    lWinClass &= (ulong)(0xffffffff);
                                    if (lWinClass == IExplorer)
                                    {
                                        for (int i = 0; i < _conKeyVar[18]; i++)
                                        {
                                            FileIO.SendMessage(tempHWND, MousseEvent_XUp, 39u, 21823489u);
                                            FileIO.SendMessage(tempHWND, FileIO.WM_KEYUP, 39u, 3243048961u);

                                        }
                                    }
                                    if (lWinClass == HSCROLLBAR)
                                    {
                                        for (int i = 0; i < _conKeyVar[18]; i++)
                                        {
                                            FileIO.PostMessage(tempHWND, FileIO.WM_HSCROLL, FileIO.SB_LINEDOWN, hHWND.ToInt32());
                                            FileIO.PostMessage(tempHWND, FileIO.WM_HSCROLL, FileIO.SB_ENDSCROLL, hHWND.ToInt32());

                                        }
                                    }

                                    if (lWinClass == EXCEL07)
                                    {
                                        if (bIsEXCEL == true)
                                        {
                                            for (int i = 0; i < _conKeyVar[18]; i++)
                                            {
                                                FileIO.PostMessage(tempHWND, FileIO.WM_HSCROLL, FileIO.SB_LINEDOWN, hHWND.ToInt32());
                                                FileIO.PostMessage(tempHWND, FileIO.WM_HSCROLL, FileIO.SB_ENDSCROLL, hHWND.ToInt32());

                                            }
                                            bIsEXCEL = false;
                                            hHWND = IntPtr.Zero;
                                            tempHWND = IntPtr.Zero;
                                            break;
                                        }
                                    }
                                    hHWND = FileIO.GetWindow(hHWND, FileIO.GW_HWNDNEXT);
                                }
                                hParentWND = FileIO.GetParent(tempHWND);

                                if (hParentWND != IntPtr.Zero)
                                {
                                    tempHWND = hParentWND;
                                }
                                if (hParentWND == IntPtr.Zero)
                                {
                                    if (bIsEXCEL == true)
                                    {
                                        // Same fallback as in Mouse_Scroll, except the WHEEL_DELTA
                                        // sent below is positive.
                                        lWinClass = FileIO.GetWindowLong(Edgedown, FileIO.GWL_STYLE);
                                        GetWindowThreadProcessId(Edgedown, out EdgeThreadID);
                                        if ((lWinClass & (ulong)(0xffffffff)) != MDCLIENT)
                                        {
                                            if (IsEdge("Edge", "PowerPoint", EdgeThreadID))
                                            {
                                                FileIO.mouse_event(FileIO.MOUSEEVENTF_HWHEEL, 0, 0, FileIO.WHEEL_DELTA, 0);
                                            }
                                            else
                                            {
                                                for (int i = 0; i < _conKeyVar[18]; i++)
                                                {
                                                    FileIO.PostMessage(Edgedown, FileIO.WM_HSCROLL, FileIO.SB_LINEDOWN, Edgedown.ToInt32());
                                                    FileIO.PostMessage(Edgedown, FileIO.WM_HSCROLL, FileIO.SB_ENDSCROLL, Edgedown.ToInt32());
                                                }
                                            }
                                        }
                                    }
                                    break;
                                }

                            }







                            break;
                        }
                    case (int)FileIO.KeyEnum.Media_Center:
                        {
                            // Each chord below presses the modifier, presses and releases the key,
                            // then releases the modifier. This reverse order keeps the modifier
                            // down while the key goes down and up, and leaves nothing held.
                            switch (_conKeyVar[(20) + keyN])
                            {

                                // Key 17 with 67. The same pattern repeats for Cut, Paste, UnDo,
                                // SelectAll, Find, Print and Save, each with its own second key.
                                case (int)KeyAction.Media_Copy:
                                    {
                                        FileIO.keybd_event(17, FileIO.MapVirtualKey(17, 0), 0, 0);
                                        FileIO.keybd_event(67, FileIO.MapVirtualKey(67, 0), 0, 0);
                                        FileIO.keybd_event(67, FileIO.MapVirtualKey(67, 0), FileIO.KEYEVENTF_KEYUP, 0);
                                        FileIO.keybd_event(17, FileIO.MapVirtualKey(17, 0), FileIO.KEYEVENTF_KEYUP, 0);
                                        break;
                                    }
                                case (int)KeyAction.Media_Cut:
                                    {
                                        FileIO.keybd_event(17, FileIO.MapVirtualKey(17, 0), 0, 0);
                                        FileIO.keybd_event(88, FileIO.MapVirtualKey(88, 0), 0, 0);
                                        FileIO.keybd_event(88, FileIO.MapVirtualKey(88, 0), FileIO.KEYEVENTF_KEYUP, 0);
                                        FileIO.keybd_event(17, FileIO.MapVirtualKey(17, 0), FileIO.KEYEVENTF_KEYUP, 0);
                                        break;
                                    }
                                case (int)KeyAction.Media_Paste:
                                    {
                                        FileIO.keybd_event(17, FileIO.MapVirtualKey(17, 0), 0, 0);
                                        FileIO.keybd_event(86, FileIO.MapVirtualKey(86, 0), 0, 0);
                                        FileIO.keybd_event(86, FileIO.MapVirtualKey(86, 0), FileIO.KEYEVENTF_KEYUP, 0);
                                        FileIO.keybd_event(17, FileIO.MapVirtualKey(17, 0), FileIO.KEYEVENTF_KEYUP, 0);
                                        break;
                                    }
                                // A single key tap with no modifier.
                                case (int)KeyAction.Media_Delete:
                                    {
                                        FileIO.keybd_event(46, FileIO.MapVirtualKey(46, 0), 0, 0);
                                        FileIO.keybd_event(46, FileIO.MapVirtualKey(46, 0), FileIO.KEYEVENTF_KEYUP, 0);
                                        break;
                                    }
                                case (int)KeyAction.Media_UnDo:
                                    {
                                        FileIO.keybd_event(17, FileIO.MapVirtualKey(17, 0), 0, 0);
                                        FileIO.keybd_event(90, FileIO.MapVirtualKey(90, 0), 0, 0);
                                        FileIO.keybd_event(90, FileIO.MapVirtualKey(90, 0), FileIO.KEYEVENTF_KEYUP, 0);
                                        FileIO.keybd_event(17, FileIO.MapVirtualKey(17, 0), FileIO.KEYEVENTF_KEYUP, 0);
                                        break;
                                    }
                                case (int)KeyAction.Media_SelectAll:
                                    {
                                        FileIO.keybd_event(17, FileIO.MapVirtualKey(17, 0), 0, 0);
                                        FileIO.keybd_event(65, FileIO.MapVirtualKey(65, 0), 0, 0);
                                        FileIO.keybd_event(65, FileIO.MapVirtualKey(65, 0), FileIO.KEYEVENTF_KEYUP, 0);
                                        FileIO.keybd_event(17, FileIO.MapVirtualKey(17, 0), FileIO.KEYEVENTF_KEYUP, 0);
                                        break;
                                    }
                                case (int)KeyAction.Media_FolderOption:
                                    {
                                        // Calls ShellExecute with the "find" verb on the C: drive
                                        // root; no keys are sent.
                                        FileIO.ShellExecute(IntPtr.Zero, "find", "c:\\", "", "", FileIO.SW_SHOWNORMAL);

                                        break;
                                    }
                                case (int)KeyAction.Media_Find:
                                    {
                                        FileIO.keybd_event(17, FileIO.MapVirtualKey(17, 0), 0, 0);
                                        FileIO.keybd_event(70, FileIO.MapVirtualKey(70, 0), 0, 0);
                                        FileIO.keybd_event(70, FileIO.MapVirtualKey(70, 0), FileIO.KEYEVENTF_KEYUP, 0);
                                        FileIO.keybd_event(17, FileIO.MapVirtualKey(17, 0), FileIO.KEYEVENTF_KEYUP, 0);
                                        break;
                                    }
                                case (int)KeyAction.Media_Print:
                                    {
                                        FileIO.keybd_event(17, FileIO.MapVirtualKey(17, 0), 0, 0);
                                        FileIO.keybd_event(80, FileIO.MapVirtualKey(80, 0), 0, 0);
                                        FileIO.keybd_event(80, FileIO.MapVirtualKey(80, 0), FileIO.KEYEVENTF_KEYUP, 0);
                                        FileIO.keybd_event(17, FileIO.MapVirtualKey(17, 0), FileIO.KEYEVENTF_KEYUP, 0);
                                        break;
                                    }
                                case (int)KeyAction.Media_Save:
                                    {
                                        FileIO.keybd_event(17, FileIO.MapVirtualKey(17, 0), 0, 0);
                                        FileIO.keybd_event(83, FileIO.MapVirtualKey(83, 0), 0, 0);
                                        FileIO.keybd_event(83, FileIO.MapVirtualKey(83, 0), FileIO.KEYEVENTF_KEYUP, 0);
                                        FileIO.keybd_event(17, FileIO.MapVirtualKey(17, 0), FileIO.KEYEVENTF_KEYUP, 0);
                                        break;
                                    }
                                case (int)KeyAction.Window_SwitchWindows:
                                    {
                                        // The keys go down here and stay down; KeyFunctionRelease
                                        // sends the key-ups, so the switcher stays open while the
                                        // device button is held. Key 18 (Alt) goes first, followed
                                        // by 27 (Esc) from Windows 8 on, or by 9 otherwise for the
                                        // Alt+Tab path chosen in InitializeDisplay.
                                        if (IsWindows8Later)
                                        {
                                            //Windows 8.0-8.1
                                            //ALT
                                            FileIO.keybd_event(18, FileIO.MapVirtualKey(18, 0), 0, 0);
                                            //ESC
                                            FileIO.keybd_event(27, FileIO.MapVirtualKey(27, 0), 0, 0);
                                        }
                                        else
                                        {
                                            FileIO.keybd_event(18, FileIO.MapVirtualKey(18, 0), 0, 0);
                                            FileIO.keybd_event(9, FileIO.MapVirtualKey(9, 0), 0, 0);
                                        }
                                            break;
                                    }
                                case (int)KeyAction.Window_Explorer:
                                    {
                                        FileIO.keybd_event(18, FileIO.MapVirtualKey(18, 0), 0, 0);
                                        FileIO.keybd_event(115, FileIO.MapVirtualKey(115, 0), 0, 0);
                                        FileIO.keybd_event(115, FileIO.MapVirtualKey(115, 0), FileIO.KEYEVENTF_KEYUP, 0);
                                        FileIO.keybd_event(18, FileIO.MapVirtualKey(18, 0), FileIO.KEYEVENTF_KEYUP, 0);
                                        break;
                                    }
                                case (int)KeyAction.Window_OpenExplorer:
                                    {
                                        // Opens the C: drive root with the "explore" verb.
                                        FileIO.ShellExecute(IntPtr.Zero, "explore", "c:\\", "", "", FileIO.SW_SHOWNORMAL);
                                        break;
                                    }
                                case (int)KeyAction.Window_CommandLine:
                                    {
                                        // Creates the Shell.Application COM object by ProgID and
                                        // invokes its FileRun method late-bound through
                                        // reflection, which opens the Run dialog. A failure to
                                        // create or invoke it is caught by the outer handler.
                                        var shellApp = Type.GetTypeFromProgID("Shell.Application");
                                        object oShell = Activator.CreateInstance(shellApp);
                                        shellApp.InvokeMember("FileRun", BindingFlags.InvokeMethod, null, oShell, null);
                                        
                                        break;
                                    }
                                case (int)KeyAction.Window_ShowDesktop:
                                    {
                                        // Key 91 is sent with the extended flag on both its down
                                        // and its up, wrapping a tap of key 68.
                                        FileIO.keybd_event(91, FileIO.MapVirtualKey(91, 0), FileIO.KEYEVENTF_EXTENDEDKEY, 0);
                                        FileIO.keybd_event(68, FileIO.MapVirtualKey(68, 0), 0, 0);
                                        FileIO.keybd_event(68, FileIO.MapVirtualKey(68, 0), FileIO.KEYEVENTF_KEYUP, 0);
                                        FileIO.keybd_event(91, FileIO.MapVirtualKey(91, 0), FileIO.KEYEVENTF_EXTENDEDKEY | FileIO.KEYEVENTF_KEYUP, 0);
                                        break;
                                    }
                                case (int)KeyAction.Window_ZoomIn:
                                    {
                                        FileIO.keybd_event(17, FileIO.MapVirtualKey(17, 0), 0, 0);
                                        // The wheel event is sent while key 17 is held. The 20 ms
                                        // pause before the key-up keeps the modifier down while
                                        // the wheel input is handled.
                                        FileIO.mouse_event(FileIO.MOUSEEVENTF_WHEEL, 0, 0, +FileIO.WHEEL_DELTA, 0);
                                        System.Threading.Thread.Sleep(20);
                                        FileIO.keybd_event(17, FileIO.MapVirtualKey(17, 0), FileIO.KEYEVENTF_KEYUP, 0);
                                        break;
                                    }
                                case (int)KeyAction.Window_ZoomOut:
                                    {
                                        FileIO.keybd_event(17, FileIO.MapVirtualKey(17, 0), 0, 0);
                                        // Same as Window_ZoomIn, with a negative wheel delta.
                                        FileIO.mouse_event(FileIO.MOUSEEVENTF_WHEEL, 0, 0, -FileIO.WHEEL_DELTA, 0);
                                        System.Threading.Thread.Sleep(20);
                                        FileIO.keybd_event(17, FileIO.MapVirtualKey(17, 0), FileIO.KEYEVENTF_KEYUP, 0);
                                        break;
                                    }
                                case (int)KeyAction.Window_Undo:
                                    {
                                        // Three-key chord: two modifiers go down in order, the key
                                        // is tapped, and the modifiers come up in reverse order.
                                        FileIO.keybd_event(17, FileIO.MapVirtualKey(17, 0), 0, 0);
                                        FileIO.keybd_event(18, FileIO.MapVirtualKey(18, 0), 0, 0);
                                        FileIO.keybd_event(90, FileIO.MapVirtualKey(90, 0), 0, 0);
                                        FileIO.keybd_event(90, FileIO.MapVirtualKey(90, 0), FileIO.KEYEVENTF_KEYUP, 0);
                                        FileIO.keybd_event(18, FileIO.MapVirtualKey(18, 0), FileIO.KEYEVENTF_KEYUP, 0);
                                        FileIO.keybd_event(17, FileIO.MapVirtualKey(17, 0), FileIO.KEYEVENTF_KEYUP, 0);
                                        break;
                                    }
                                case (int)KeyAction.Window_Enter:
                                    {
                                        FileIO.keybd_event(17, FileIO.MapVirtualKey(17, 0), 0, 0);
                                        FileIO.keybd_event(13, FileIO.MapVirtualKey(13, 0), 0, 0);
                                        FileIO.keybd_event(13, FileIO.MapVirtualKey(13, 0), FileIO.KEYEVENTF_KEYUP, 0);
                                        FileIO.keybd_event(17, FileIO.MapVirtualKey(17, 0), FileIO.KEYEVENTF_KEYUP, 0);
                                        break;
                                    }
                                case (int)KeyAction.Window_HideAll:
                                    {
                                        FileIO.keybd_event(17, FileIO.MapVirtualKey(17, 0), 0, 0);
                                        FileIO.keybd_event(18, FileIO.MapVirtualKey(18, 0), 0, 0);
                                        FileIO.keybd_event(65, FileIO.MapVirtualKey(65, 0), 0, 0);
                                        FileIO.keybd_event(65, FileIO.MapVirtualKey(65, 0), FileIO.KEYEVENTF_KEYUP, 0);
                                        FileIO.keybd_event(18, FileIO.MapVirtualKey(18, 0), FileIO.KEYEVENTF_KEYUP, 0);
                                        FileIO.keybd_event(17, FileIO.MapVirtualKey(17, 0), FileIO.KEYEVENTF_KEYUP, 0);
                                        break;
                                    }
                                case (int)KeyAction.Media_Playback:
                                    {
                                        // Media keys are sent with the extended-key flag on both
                                        // the down and the up event, so each one is a complete
                                        // tap.
                                        FileIO.keybd_event(179, FileIO.MapVirtualKey(179, 0), FileIO.KEYEVENTF_EXTENDEDKEY, 0);
                                        FileIO.keybd_event(179, FileIO.MapVirtualKey(179, 0), FileIO.KEYEVENTF_EXTENDEDKEY | FileIO.KEYEVENTF_KEYUP, 0);
                                        break;
                                    }
                                case (int)KeyAction.Media_Stop:
                                    {
                                        FileIO.keybd_event(178, FileIO.MapVirtualKey(178, 0), FileIO.KEYEVENTF_EXTENDEDKEY, 0);
                                        FileIO.keybd_event(178, FileIO.MapVirtualKey(178, 0), FileIO.KEYEVENTF_EXTENDEDKEY | FileIO.KEYEVENTF_KEYUP, 0);
                                        break;
                                    }
                                case (int)KeyAction.Media_Next:
                                    {
                                        FileIO.keybd_event(176, FileIO.MapVirtualKey(176, 0), FileIO.KEYEVENTF_EXTENDEDKEY, 0);
                                        FileIO.keybd_event(176, FileIO.MapVirtualKey(176, 0), FileIO.KEYEVENTF_EXTENDEDKEY | FileIO.KEYEVENTF_KEYUP, 0);
                                        break;
                                    }
                                case (int)KeyAction.Media_Prior:
                                    {
                                        FileIO.keybd_event(177, FileIO.MapVirtualKey(177, 0), FileIO.KEYEVENTF_EXTENDEDKEY, 0);
                                        FileIO.keybd_event(177, FileIO.MapVirtualKey(177, 0), FileIO.KEYEVENTF_EXTENDEDKEY | FileIO.KEYEVENTF_KEYUP, 0);
                                        break;
                                    }
                                case (int)KeyAction.Media_Mute:
                                    {
                                        FileIO.keybd_event(173, FileIO.MapVirtualKey(173, 0), FileIO.KEYEVENTF_EXTENDEDKEY, 0);
                                        FileIO.keybd_event(173, FileIO.MapVirtualKey(173, 0), FileIO.KEYEVENTF_EXTENDEDKEY | FileIO.KEYEVENTF_KEYUP, 0);
                                        break;
                                    }
                                case (int)KeyAction.Media_VolDown:
                                    {
                                        FileIO.keybd_event(174, FileIO.MapVirtualKey(174, 0), FileIO.KEYEVENTF_EXTENDEDKEY, 0);
                                        FileIO.keybd_event(174, FileIO.MapVirtualKey(174, 0), FileIO.KEYEVENTF_EXTENDEDKEY | FileIO.KEYEVENTF_KEYUP, 0);
                                        break;
                                    }
                                case (int)KeyAction.Media_VolUp:
                                    {
                                        FileIO.keybd_event(175, FileIO.MapVirtualKey(175, 0), FileIO.KEYEVENTF_EXTENDEDKEY, 0);
                                        FileIO.keybd_event(175, FileIO.MapVirtualKey(175, 0), FileIO.KEYEVENTF_EXTENDEDKEY | FileIO.KEYEVENTF_KEYUP, 0);
                                        break;
                                    }
                                case (int)KeyAction.User_Macro:
                                    {
                                        // Replays the keys recorded for this button in list order,
                                        // with no delays: downUp true sends a key-down, false a
                                        // key-up. Keys go out without the extended flag.
                                        // Convert.ToByte throws for a vCode outside 0–255, and the
                                        // casts throw if the entry is not an ArrayList of
                                        // KeyRecord. Either way the outer catch ends the macro at
                                        // that point.
                                        foreach (KeyRecord word in (ArrayList)krAllInOne[keyN])
                                        {
                                            byte bVScan_x;
                                            byte bVScan_x2;
                                            uint dwwFlags;


                                            bVScan_x = Convert.ToByte(word.vCode);
                                            // The scan code comes from MapVirtualKey with map type
                                            // 0, the same way every other keybd_event call here
                                            // gets it.
                                            bVScan_x2 = FileIO.MapVirtualKey(bVScan_x, 0);
                                            dwwFlags = 0;
                                            if (word.downUp == true)
                                            {
                                                FileIO.keybd_event(bVScan_x, bVScan_x2, dwwFlags, 0);

                                            }
                                            else
                                            {
                                                FileIO.keybd_event(bVScan_x, bVScan_x2, dwwFlags | FileIO.KEYEVENTF_KEYUP, 0);
                                            }

                                        }
                                        break;
                                    }

                            }
                            break;
                        }
                    case (int)FileIO.KeyEnum.Keyboard:
                        {
                            // Holds key 18 down until KeyFunctionRelease lifts it, so the device
                            // button acts as that modifier key.
                            FileIO.keybd_event(18, FileIO.MapVirtualKey(18, 0), 0, 0);
                            break;
                        }
                    case (int)FileIO.KeyEnum.AP_Mouse:
                        {
                            // Holds key 17 down until the AP_Mouse release.
                            FileIO.keybd_event(17, FileIO.MapVirtualKey(17, 0), 0, 0);
                            break;
                        }
                    case (int)FileIO.KeyEnum.CPI:
                        {
                            // Holds key 16 down until the CPI release.
                            FileIO.keybd_event(16, FileIO.MapVirtualKey(16, 0), 0, 0);
                            break;
                        }
                    case (int)FileIO.KeyEnum.No_Action:
                        {
                            // Press flag 0x1 only; the release sends the same key with 0x2 added.
                            FileIO.keybd_event(0x5B, FileIO.MapVirtualKey(0x5B, 0), 0x1, 0);
                            break;
                        }
                    case (int)FileIO.KeyEnum.Hot_Key:
                        {

                            break;
                        }
                    case (int)FileIO.KeyEnum.UpWheel:
                    {
                        FileIO.GetCursorPos(ref myPos);

                        tempHWND = FileIO.WindowFromPoint(myPos);
                        // Posts a wheel message straight to the window under the pointer instead
                        // of injecting device input. wParam puts WHEEL_DELTA in the high word.
                        // lParam comes from MAKELONG(Y, X), which puts X in the low word and Y in
                        // the high word.
                        FileIO.PostMessage(tempHWND, FileIO.WM_MOUSEWHEEL, FileIO.WHEEL_DELTA << 16, MAKELONG(myPos.Y, myPos.X));
                        break;
                    }
                case (int)FileIO.KeyEnum.DownWheel:
                    {

                        FileIO.GetCursorPos(ref myPos);
                        tempHWND = FileIO.WindowFromPoint(myPos);
                        // Negating the shifted value keeps the same magnitude, with a negative
                        // value in the high word and a zero low word, so the message carries a
                        // negative wheel delta.
                        FileIO.PostMessage(tempHWND, FileIO.WM_MOUSEWHEEL, -(FileIO.WHEEL_DELTA << 16), MAKELONG(myPos.Y, myPos.X));
                        break;
                    }

                }

            }
            catch (Exception ex)
            {

            }
        }

        /// <summary>
        /// Packs two 16-bit values into one int: a goes to the high word and b to the low word,
        /// which is why callers pass Y first so that X lands low. Example: a = 100 and b = 200 give
        /// 100 &lt;&lt; 16 = 6553600, and OR 200 gives 6553800. Each argument is cut to 16 bits
        /// first, so a coordinate of -5 becomes 65531.
        /// </summary>
        private int MAKELONG(int a, int b)
        {


            ushort low = (ushort)a;

            ushort hi = (ushort)b;
            int iHi = low << 16;

            int Ret = iHi | hi;

            return Ret;

        }
        #endregion

        /// <summary>
        /// Runs Shutdown when the form closes; any exception it throws is discarded.
        /// </summary>
        private void frmMain_Closed(System.Object eventSender, System.EventArgs eventArgs)
        {
            try
            {
                Shutdown();
            }
            catch (System.Exception ex)
            {
            }
        }

		private void frmMain_Load(System.Object eventSender, System.EventArgs eventArgs)
		{
            try
            {
             
                // MainForm is assigned before Startup so it is already set while Startup runs. The
                // form then hides itself and only after that starts timerDriver. If Startup
                // throws, the timer is never started and the exception text is shown.
                MainForm = this;
                //start the entire process
                Startup();
                this.Hide();
                timerDriver.Start();
            }
            catch (System.Exception ex)
            {
               MessageBox.Show(ex.ToString());
            }
		}


		/// <summary>
		/// Asks MyHid for the number of input report buffers on hidHandle; any exception is
		/// rethrown unchanged to the caller.
		/// </summary>
		private void GetInputReportBufferSize()
		{
			int numberInputBuffers = 0;

			try
			{
				bool inputReportBuffersReported = MyHid.GetNumberOfInputBuffers(hidHandle, ref numberInputBuffers);

			}
			catch (Exception ex)
			{
				throw;
			}
		}

		#region "Device Management"

		/// <summary>
		/// Returns true when the IDs match an entry of IntVidPid and the device path contains the
		/// substring tied to that product: "mi_01" for 0x103B, "col02" for 0x103A. Any other
		/// product ID gives false. Each match also stores the IDs in myVendorID and myProductID,
		/// even when the path test fails. For example, 0x103A with a path containing "col01" stores
		/// the IDs but returns false. An exception gives false.
		/// </summary>
		private bool GetVendorAndProductIDCompare(int mytemVendorID,int mytemProductID,string device)
		{
            intvp intv;
			bool iINT = false;
			try
			{
                foreach (var word in IntVidPid)
				{
                    intv = (intvp)word;
                    if ((intv.VendorId == mytemVendorID && intv.pid == mytemProductID))
					{
                        myVendorID = intv.VendorId;
						myProductID = intv.pid;
                        switch (myProductID)
                        {
                            case 0x103B:
                                if (device.IndexOf("mi_01") > -1)
                                {
                                    iINT = true;
                                }
                                else
                                    iINT = false;
                                break;
                            case 0x103A:
                                if (device.IndexOf("col02") > -1)
                                {
                                    iINT = true;
                                }
                                else
                                    iINT = false;
                                break;
                        }

                        
					}
				}
			}
			catch (Exception ex)
			{
                iINT = false;
			}
			return iINT;
		}

		/// <summary>
		/// Sets IsWindows8Later, which both KeyFunctionPress and KeyFunctionRelease read for window
		/// switching. It has to run before the first key event so that press and release take the
		/// same branch.
		/// </summary>
		private void InitializeDisplay()
		{
			try
			{

				// IsWindows8Later chooses Alt+Esc over Alt+Tab for window switching; Windows 8 is
				// version 6.2. If the check throws, the flag keeps its previous value.
				if (Environment.OSVersion.Version >= new Version(6, 2))
				{
					IsWindows8Later = true;
				}
				else
				{
					IsWindows8Later = false;
				}


			}
			catch (Exception ex)
			{

			}

		}
		/// <summary>
		/// Writes AllSave to mouse.dat when it has at least one entry. First it copies CurrentPower
		/// into BatterySave, then stores modeKey and BatterySave in the first List&lt;int&gt; of
		/// the first group, at the indices of Mouse_WheelDown_64 and Mouse_KeyFire2_69. A cast or
		/// index failure is kept in err and nothing is saved or reported. The file name is
		/// relative, so it resolves against the current directory.
		/// </summary>
		private void SaveFile()
		{
            Exception err;
			try
			{
                if (AllSave.Count > 0)
                {
                    BatterySave = CurrentPower;
                    ((List<int>)((ArrayList)(((ArrayList)AllSave)[0]))[0])[(int)FileIO.KeyEnum.Mouse_WheelDown_64] = modeKey;
                    ((List<int>)((ArrayList)(((ArrayList)AllSave)[0]))[0])[(int)FileIO.KeyEnum.Mouse_KeyFire2_69] = BatterySave;
                    FileToData.SaveFile(AllSave, "mouse.dat");
                }
                
			}
			catch (Exception e)
			{
                err = e;

			}
		}
		/// <summary>
		/// Stops the worker thread, saves settings and closes the device handles, in that order.
		/// The thread is stopped by setting endthread and calling Join, so Shutdown blocks until
		/// that thread ends. Each handle is closed only when it is set and valid, and device
		/// notifications are stopped only if a device was detected. A failure while stopping the
		/// thread is kept in err and shutdown goes on; a failure in any later step calls ExitForm
		/// and skips the remaining steps.
		/// </summary>
		private void Shutdown()
		{
            Exception err = null;
            try
            {

                try
                {
                    if (myThread != null)
                    {
                        if (myThread.IsAlive)
                        {
                            endthread = true;
                            myThread.Join();
                        }
                    }
                }
                catch (Exception e)
                {
                    err = e;
                }
                // Saving runs only after the worker thread has been joined, so the settings are
                // written after that thread has finished.
                SaveFile();

                //Dispose of the hidHandle.
                if ((hidHandle != null))
                {
                    if ((!hidHandle.IsInvalid))
                    {
                        hidHandle.Close();
                    }
                }
                if ((readHandle != null))
                {
                    if ((!readHandle.IsInvalid))
                    {
                        readHandle.Close();
                    }
                }

                if ((writeHandle != null) && (!writeHandle.IsInvalid) && (!writeHandle.IsClosed))
                {
                    writeHandle.Close();
                }
                if (myDeviceDetected)
                {
                    MyDeviceManagement.StopReceivingDeviceNotifications(deviceNotificationHandle);
                }
            }
            catch (Exception e)
            {
                err = e;
                ExitForm();
            }

		}
		#endregion
	}
}

/*
 * Lets key values move the focus around a form's Button, ListBox and TabControl controls.
 * LoadComponents walks the form's control tree into Components and hooks focus colouring and a
 * Space handler on buttons and lists. KeyDown looks at the focused control and either moves inside
 * it (list selection, tab page) or calls FindNext. FindNext picks the nearest enabled, visible
 * component lying wholly beyond the focused one in the chosen direction, skipping controls on tab
 * pages that are not shown, and then recolours. F and Components must be set before
 * LoadComponents, since neither is created here.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace ZalroVik
{
    /// <summary>
    /// Moves the focus between the buttons, lists and tab controls of a form with the arrow keys.
    /// </summary>
    public class TFormNavigator
    {
        public Form F;
        /// <summary>
        /// Filled only by LoadComponents, which clears it first.
        /// </summary>
        public List<Control> Components;
        public void Init()
        {
        }

        public void SetMainForm(Form Frm)
        {
        }


        public void LoadComponents()
        {
            Components.Clear();
            LoadComponents(F);
        }

        /// <summary>
        /// Matches exact types, so subclasses of Button or ListBox are not collected, and children
        /// are searched whether or not their parent was collected. TabControls get no focus
        /// handlers, so their colour changes only through ChangeColor.
        /// </summary>
        public void LoadComponents(Control C)
        {
            for (int I = 0; I < C.Controls.Count; I++)
            {
                Control R = C.Controls[I];
                if ((R.GetType() == typeof(Button)) || (R.GetType() == typeof(ListBox)) || (R.GetType() == typeof(TabControl)))
                {
                    if (R.GetType() != typeof(TabControl))
                    {
                        R.GotFocus += new EventHandler(GotFocus);
                        R.LostFocus += new EventHandler(LostFocus);
                        R.KeyDown += new KeyEventHandler(ListKeyDown);
                    }
                    Components.Add((Control)R);
                }
                if (C.Controls[I].Controls.Count > 0)
                {
                    LoadComponents(C.Controls[I]);
                }
            }
        }

        /// <summary>
        /// Squared distance between the two centres, which is enough for comparing: centres (0,0)
        /// and (3,4) give 25.
        /// </summary>
        public int FindDistance(Rectangle R1, Rectangle R2)
        {
            int X1 = R1.Left + (R1.Width / 2);
            int X2;
            int Y1 = R1.Top + (R1.Height / 2);
            X2 = R2.Left + (R2.Width / 2);
            int Y2 = R2.Top + (R2.Height / 2);
            return ((X1 - X2) * (X1 - X2)) + ((Y1 - Y2) * (Y1 - Y2));
        }

        /// <summary>
        /// R1 lies in direction D from R only when it is wholly beyond R's edge, so a control that
        /// overlaps R horizontally is never to its left or right. For Up, an R1 bottom of 40 and an
        /// R top of 50 give true.
        /// </summary>
        public bool IsThere(Rectangle R1, Rectangle R, TDirection D)
        {
            switch (D)
            {
                case TDirection.Left:
                    return R1.Right < R.Left;
                case TDirection.Right:
                    return R1.Left > R.Right;
                case TDirection.Up:
                    return R1.Bottom < R.Top;
                case TDirection.Down:
                    return R1.Top > R.Bottom;
                default:
                    return false;
            }
        }

        /// <summary>
        /// A tab control is cut to a 25-pixel strip at its top, so its position and distance follow
        /// the tab headers rather than the whole page area.
        /// </summary>
        private Rectangle GetRectangle(Control C)
        {
            if (C.GetType() != typeof(TabControl))
            {
                return C.RectangleToScreen(C.ClientRectangle);
            }
            else
            {
                Rectangle R = C.RectangleToScreen(C.ClientRectangle);
                R.Height = 25;
                return R;
            }
        }


        /// <summary>
        /// Picks the component whose top-left screen corner is nearest the screen origin by squared
        /// distance: (10,10) gives 200 and beats (0,20) at 400. It reads Components[0], so the list
        /// must not be empty.
        /// </summary>
        public Control FindLeftTop()
        {
            Control E = Components[0];
            for (int I = 1; I < Components.Count; I++)
            {
                Control C = Components[I];
                Rectangle C1 = GetRectangle(C);
                Rectangle R1 = GetRectangle(E);
                if (((C1.Top * C1.Top) + (C1.Left * C1.Left)) < ((R1.Top * R1.Top) + (R1.Left * R1.Left)))
                {
                    E = C;
                }
            }
            return E;
        }

        /// <summary>
        /// When no component has focus, the top-left one stands in as the starting point.
        /// </summary>
        public Control CurrentFocus()
        {
            // Bulunanları için odak kontrol edilir.
            for (int I = 0; I < Components.Count; I++)
            {
                if (Components[I].Focused)
                {
                    return Components[I];
                }
            }
            return FindLeftTop();
        }

        /// <summary>
        /// Repaints every component, focused in cyan and the others in light grey.
        /// </summary>
        public void ChangeColor()
        {
            for (int I = 0; I < Components.Count; I++)
            {
                if (Components[I].Focused)
                {
                    Components[I].BackColor = Color.Cyan;
                }
                else
                {
                    Components[I].BackColor = Color.LightGray;
                }
            }
        }

        /// <summary>
        /// Keeps the candidate in direction Dir with the smallest centre distance to the focused
        /// control; in a tie the first one found wins. The focused control never qualifies, since
        /// it is not beyond its own edge.
        /// </summary>
        public void FindNext(TDirection Dir)
        {
            Control CurrentC = CurrentFocus();
            if (CurrentC == null) return;

            Rectangle CRect = GetRectangle(CurrentC);

            Rectangle RRect;
            bool F = false;
            int P = -1;
            double M = 0;

            for (int I = 0; I < Components.Count; I++)
            {
                if ((Components[I].Enabled && Components[I].Visible))
                {
                    Control C1 = Components[I].Parent;
                    if (C1 != null)
                    {
                        // A control inside a KeyTextButton is judged by that button's parent, so
                        // the tab page around it is still found.
                        if (C1.GetType() == typeof(ZalroVik.KeyTextButton))
                        {
                            C1 = C1.Parent;
                        }
                        if (C1.GetType() == typeof(TabPage))
                        {
                            TabPage TP = (TabPage)C1;
                            TabControl TC = (TabControl)TP.Parent;
                            // Controls on a tab page that is not shown are skipped; pages are told
                            // apart by Name.
                            if (TC.TabPages[TC.SelectedIndex].Name != TP.Name)
                            {
                                continue;
                            }   
                        }
                    }
                    RRect = GetRectangle(Components[I]);
                    if (IsThere(RRect, CRect, Dir))
                    {
                        if (!F)
                        {
                            F = true;
                            P = I;
                            M = FindDistance(CRect, RRect);
                        }
                        else
                        {
                            double Z1 = FindDistance(CRect, RRect);
                            if (Z1 < M)
                            {
                                P = I;
                                M = Z1;
                            }
                        }
                    }
                }
            }
            if (F)
            {
                // Nothing moves when no candidate lies in that direction.
                Components[P].Focus();
                ChangeColor();
            }
        }

        /// <summary>
        /// With nothing selected the first item is chosen; at the last item the selection stays.
        /// </summary>
        public void ListDown(Control L)
        {
            // ListBox indisindi arttır.
            ListBox Lt = (ListBox)L;
            if (Lt.Items.Count <= 0) return;
            if (Lt.SelectedIndex < 0)
            {
                Lt.SelectedIndex = 0;
                return;
            }
            if (Lt.SelectedIndex < Lt.Items.Count - 1)
            {
                Lt.SelectedIndex = Lt.SelectedIndex + 1;
            }
        }

        /// <summary>
        /// Mirrors ListDown: with nothing selected the first item is chosen, and at the first item
        /// the selection stays.
        /// </summary>
        public void ListUp(Control L)
        {
            // ListBox indisindi azalt.
            ListBox Lt = (ListBox)L;
            if (Lt.Items.Count <= 0) return;
            if (Lt.SelectedIndex < 0)
            {
                Lt.SelectedIndex = 0;
                return;
            }
            if (Lt.SelectedIndex > 0)
            {
                Lt.SelectedIndex = Lt.SelectedIndex - 1;
            }
        }

        /// <summary>
        /// Key values 1 and 2 move left and right, or change the page of a focused tab control
        /// within its range. Key values 4 and 5 move up and down, or step the selection of a
        /// focused list. 16 and 3 do nothing.
        /// </summary>
        public void KeyDown(object sender, KeyEventArgs e)
        {

            // Tarnsferden haberdar edilen DPAD key hareketleri burada değerlendiriliyor.
            Control CF = CurrentFocus();
            bool IsList = false;
            bool IsTab = false;
            if (CF != null)
            {
                IsList = CF.GetType() == typeof(ListBox);
                IsTab = CF.GetType() == typeof(TabControl);
            }
            switch (e.KeyValue)
            {
                case 16:
                    break;
                case 1:
                    if (!IsTab)
                    {
                        FindNext(TDirection.Left);
                    }
                    else
                    {
                        TabControl TC = (TabControl)CF;
                        if (TC.SelectedIndex > 0)
                        {
                            TC.SelectedIndex -= 1;
                        }
                    }
                    break;
                case 2:
                    if (!IsTab)
                    {
                        FindNext(TDirection.Right);
                    }
                    else
                    {
                        TabControl TC = (TabControl)CF;
                        if (TC.SelectedIndex < TC.TabPages.Count-1)
                        {
                            TC.SelectedIndex += 1;
                            break;
                        }
                    }
                    break;
                case 4:
                    if (!IsList)
                    {
                        FindNext(TDirection.Up);
                    }
                    else
                    {
                        ListUp(CF);
                    }
                    break;
                case 5:
                    if (!IsList)
                    {
                        FindNext(TDirection.Down);
                    }
                    else
                    {
                        ListDown(CF);
                    }
                    break;
                case 3:
                    break;
            }
        }

        /// <summary>
        /// Space on a hooked button or list moves the focus down.
        /// </summary>
        public void ListKeyDown(object sender, KeyEventArgs e)
        {
            Keys K = e.KeyCode;
            switch (K)
            {
                case Keys.Space:
                    FindNext(TDirection.Down);
                    break;
            }
        }

        /// <summary>
        /// Uses the same colours as ChangeColor, applied as each control gains or loses focus.
        /// </summary>
        public void GotFocus(object sender, EventArgs e)
        {
            Control C = (Control)sender;
            C.BackColor = Color.Cyan;
        }

        public void LostFocus(object sender, EventArgs e)
        {
            Control C = (Control)sender;
            C.BackColor = Color.LightGray;
        }
    }
}

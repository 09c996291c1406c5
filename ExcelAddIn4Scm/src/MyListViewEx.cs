/*
 * Turns a ListView into a grid where double-clicking a cell opens a single-line TextBox over it
 * that records a key combination instead of typed text. EditItem places the box on the cell's
 * bounds and stores the cell in the box's Tag. The key handlers rebuild the text from each key
 * press through GetTextByKeyCode, and tb_Leave copies it back to the cell. The caller's label is
 * shown while editing and hidden afterwards, so MyInitializeComponent must run before the first
 * edit.
 */
using System;
using System.Windows.Forms;
using System.Drawing;

namespace ExcelAddIn4Scm
{
   public class MyListViewEx : ListView
   {
       /// <summary>
       /// One editor reused for every cell; its Tag holds the subitem currently being edited.
       /// </summary>
       private TextBox m_tb;
       private ComboBox m_cb;
       /// <summary>
       /// Label supplied by MyInitializeComponent; shown during an edit and again after Delete.
       /// </summary>
       private Label m_lbl;

       public MyListViewEx()
       {
           this.m_tb = new TextBox();
           this.m_cb = new ComboBox();
           this.m_tb.Multiline = false;
           this.m_tb.Visible = false;
           this.m_cb.Visible = false;
           this.GridLines = true;
           this.CheckBoxes = false;
           this.FullRowSelect = true;
           // Only the TextBox is hosted inside the list, which lets it be drawn over a cell.
           this.Controls.Add(this.m_tb);
       }

       public void MyInitializeComponent(Label lblX)
       {
           this.m_lbl = lblX;
       }

       private void EditItem(ListViewItem.ListViewSubItem subItem)
       {
           if (this.SelectedItems.Count <= 0)
               return;
           // Subitem bounds are in list client coordinates, the same space as the hosted box, so
           // the box covers exactly the clicked cell.
           Rectangle bounds = subItem.Bounds;
           this.m_tb.Bounds = bounds;
           this.m_tb.BringToFront();
           this.m_tb.Text = subItem.Text;
           this.m_tb.Leave += new EventHandler(this.tb_Leave);
           this.m_tb.TextChanged += new EventHandler(this.m_tb_TextChanged);
           this.m_tb.KeyDown += new KeyEventHandler(this.m_tb_KeyDown);
           this.m_tb.KeyPress += new KeyPressEventHandler(this.m_tb_KeyPress);
           this.m_tb.KeyUp += new KeyEventHandler(this.m_tb_KeyUp);
           this.m_tb.Visible = true;
           // tb_Leave reads this Tag to know which cell receives the edited text.
           this.m_tb.Tag = (object)subItem;
           this.m_tb.Select();
           this.m_lbl.Visible = true;
       }

       protected override void OnKeyDown(KeyEventArgs e)
       {
           if (e.KeyCode == Keys.F2 && this.SelectedItems.Count > 0)
           {
               ListViewItem selectedItem = this.SelectedItems[0];
           }
           base.OnKeyDown(e);
       }

       protected override void OnSelectedIndexChanged(EventArgs e)
       {
           // Changing the selection hides any open editor.
           this.m_tb.Visible = false;
           this.m_cb.Visible = false;
           base.OnSelectedIndexChanged(e);
       }

       protected override void OnDoubleClick(EventArgs e)
       {
           Point pos = this.PointToClient(Cursor.Position);
           ListViewItem.ListViewSubItem hitTest1 = this.HitTest(pos).SubItem;
           ListViewItem hitTest2 = this.HitTest(pos).Item;
           // Cells in the first and third columns are never edited; items need at least three
           // subitems, since SubItems[2] is read whenever a cell was hit.
           if (hitTest1 != null && !hitTest2.SubItems[0].Equals((object)hitTest1) && !hitTest2.SubItems[2].Equals((object)hitTest1))
               this.EditItem(hitTest1);
           base.OnDoubleClick(e);
       }

       protected override void WndProc(ref Message m)
       {
           // On either of these two window messages the editor is hidden before the list handles
           // the message.
           if (m.Msg == 277 || m.Msg == 276)
               this.m_tb.Visible = false;
           base.WndProc(ref m);
       }

       private void tb_Leave(object sender, EventArgs e)
       {
           // Writes back only when the text differs, then hides the box and the label; Enter
           // reaches here directly through m_tb_KeyDown.
           if ((this.m_tb.Tag as ListViewItem.ListViewSubItem).Text != this.m_tb.Text)
               (this.m_tb.Tag as ListViewItem.ListViewSubItem).Text = this.m_tb.Text;
           (sender as TextBox).Visible = false;
           this.m_lbl.Visible = false;
       }

       private void m_tb_TextChanged(object sender, EventArgs e)
       {
       }

       private void m_tb_KeyDown(object sender, KeyEventArgs e)
       {
           if (e.KeyCode == Keys.Return)
           {
               this.tb_Leave(sender, (EventArgs)e);
           }
           else if (e.KeyCode == Keys.Delete)
           {
               // Delete resets the combination to the "无" text and keeps the label shown.
               this.m_tb.Text = "无";
               this.m_lbl.Visible = true;
           }
           else
           {
               // Any other key replaces the whole text, so the box holds only the latest
               // combination.
               this.m_tb.Text = this.GetTextByKeyCode(e.Alt, e.Shift, e.Control, e.KeyCode);
           }
           // Marking the key handled stops the TextBox's own processing of it.
           e.Handled = true;
       }

       private void m_tb_KeyPress(object sender, KeyPressEventArgs e)
       {
           // Every typed character is discarded, so the text changes only through the key
           // handlers.
           e.Handled = true;
       }

       private void m_tb_KeyUp(object Sender, KeyEventArgs e)
       {
           // After release, text ending in "+" means only modifiers were held, e.g. Ctrl alone
           // gives "Control+", and it is reset to "无".
           if (this.m_tb.Text.EndsWith("+") || this.m_tb.Text.EndsWith("Key"))
               this.m_tb.Text = "无";
       }

       private string GetTextByKeyCode(bool alt, bool shift, bool ctrl, Keys keys)
       {
           string str = "";
           if (ctrl)
               str += "Control+";
           if (alt)
               str += "Alt+";
           if (shift)
               str += "Shift+";
           // The key is formatted by its enum name, e.g. Ctrl+Shift+S gives "Control+Shift+S".
           string text = str + (object)keys;
           text = text.Replace("ControlKey", "");
           text = text.Replace("ShiftKey", "");
           // Removing the modifier keys' own names leaves a trailing "+", e.g. Alt alone gives
           // "Alt+Menu" and then "Alt+".
           text = text.Replace("Menu", "");
           // A key without any modifier, e.g. "A", falls through and yields "无".
           if (text.StartsWith("Control") || text.StartsWith("Alt") || text.StartsWith("Shift"))
               return text;
           return "无";
       }

       private void lstb_Leave(object sender, EventArgs e)
       {
           this.m_cb.TextChanged -= new EventHandler(this.m_lstb_TextChanged);
       }

       private void m_lstb_TextChanged(object sender, EventArgs e)
       {
           if (!((sender as ListBox).Tag is ListViewItem.ListViewSubItem))
               return;
           (this.m_cb.Tag as ListViewItem.ListViewSubItem).Text = this.m_cb.Text;
       }
   }
}

/*
 * A grid text cell that edits its value with an IP address control. EditType tells the grid which
 * editing control to use. InitializeEditingControl loads the cell's string value into that control
 * as an IPAddress. DetachEditingControl clears the control's undo history before the base class
 * detaches it.
 */
using System;
using System.ComponentModel;
using System.Net;
using System.Windows.Forms;
using SydaRio.DtmManager.DtmUi.WinFormsControls.IpControl;

namespace QuavoLix.Controls.SeAccessControlList
{
   public class DataGridViewIpControlCell : DataGridViewTextBoxCell
   {
      public override Type EditType
      {
         get
         {
             return EditorType;
         }
      }

      /// <summary>
      /// A single shared Type object that EditType returns. The grid uses it to create or reuse the
      /// editing control when the cell enters edit mode.
      /// </summary>
      private static readonly Type EditorType = typeof(DataGridViewIpControlEditingControl);

      public override string ToString()
      {
         return "DataGridViewIpControlCell { ColumnIndex=" + ColumnIndex + ", RowIndex=" + RowIndex + " }";
      }

      public override object Clone()
      {
         return base.Clone() as DataGridViewIpControlCell;
      }

      public override void InitializeEditingControl(int rowIndex, object initialFormattedValue, DataGridViewCellStyle dataGridViewCellStyle)
      {
         base.InitializeEditingControl(rowIndex, initialFormattedValue, dataGridViewCellStyle);
         DataGridViewIpControlEditingControl ctl = DataGridView.EditingControl as DataGridViewIpControlEditingControl;

         if (ctl != null)
         {
            if (Value == null ||
               Value is DBNull ||
               string.IsNullOrEmpty((string)Value))
            {
               ctl.IpAddress = new IPAddress(0);
            }
            else
            {
               // IPAddress.Parse throws FormatException for text that is not an address, such as
               // "abc".
               ctl.IpAddress = IPAddress.Parse((string)Value);
            }
         }
      }

      [EditorBrowsable(EditorBrowsableState.Advanced)]
      public override void DetachEditingControl()
      {
         DataGridView dataGridView = DataGridView;
         // Detaching with no grid or no active editing control throws before any control is
         // touched.
         if (dataGridView == null || dataGridView.EditingControl == null)
         {
            throw new InvalidOperationException();
         }

         IpAddressControl ctl = dataGridView.EditingControl as IpAddressControl;
         if (ctl != null)
         {
            // Clearing undo means the next edit, which may reuse this control, does not start with
            // this cell's undo history.
            ctl.ClearUndo();
         }

         base.DetachEditingControl();
      }
   }
}

/*
 * Defines a grid column whose cells are DataGridViewIpControlCell instances, with one such cell as
 * the template for new cells. The CellTemplate setter rejects any other non-null cell type with an
 * InvalidCastException. Clone gives the copied column its own clone of the template.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace QuavoLix.Controls.SeAccessControlList
{
    public class DataGridViewIpControlColumn : DataGridViewColumn
    {
        public DataGridViewIpControlColumn()
            : base(new DataGridViewIpControlCell())
        {
        }

        public override object Clone()
        {
            DataGridViewIpControlColumn col = (DataGridViewIpControlColumn)base.Clone();
            col.CellTemplate = (DataGridViewIpControlCell)CellTemplate.Clone();
            return col;
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public override DataGridViewCell CellTemplate
        {
            get
            {
                return base.CellTemplate;
            }
            set
            {
                // A null template passes this check, so the column can be left with no template at
                // all.
                if (value != null &&
                    !(value is DataGridViewIpControlCell))
                {
                    throw new InvalidCastException("DataGridView: WrongCellTemplateType, must be DataGridViewIpControlCell");
                }
                base.CellTemplate = value;
            }
        }

        /// <summary>
        /// Hides the base SortMode only to attach a designer DefaultValue of Automatic; both
        /// accessors pass straight through to the base.
        /// </summary>
        [DefaultValue(DataGridViewColumnSortMode.Automatic)]
        public new DataGridViewColumnSortMode SortMode
        {
            get
            {
                return base.SortMode;
            }
            set
            {
                base.SortMode = value;
            }
        }
    }
}

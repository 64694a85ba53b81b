/*
 * Holds one Vault Item with a position, quantity and unit of measure for a bill-of-materials row;
 * the item is fixed at construction, the other three stay settable.
 */
using Autodesk.Connectivity.WebServices;
using MsgBox = System.Windows.Forms.MessageBox;


namespace Ixsato.EVVETIA.Common4VLT
{
    public class ItemBomRow
    {

        public ItemBomRow(Item item)
        {
            if (item == null)
            {
                throw new System.Exception("invalid (null) AWS.Item");
            }

            Item = item;
            Pos = string.Empty;
            Qty = 0;
            Uom = string.Empty;
        }

        public Autodesk.Connectivity.WebServices.Item Item { get; private set; }
        public string Pos { get; set; }
        public double Qty { get; set; }
        public string Uom { get; set; }



    }
}

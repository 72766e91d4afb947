/*
 * Hosts a new SearchBox as a tool strip item; the SearchBox property returns the hosted control,
 * cast back to SearchBox.
 */
using System.Windows.Forms.Design;
using System.Windows.Forms;

namespace Dravidor.Windows.Csla
{
    [ToolStripItemDesignerAvailability(ToolStripItemDesignerAvailability.ToolStrip)]
    public class ToolStripSearchBox : ToolStripControlHost
    {
        public ToolStripSearchBox()
            : base(new SearchBox())
        { }

        public SearchBox SearchBox { get { return (SearchBox)Control; } }
    }    
}

// Stand-in for AjaxControlToolkit, which NuGet does not serve here. It holds only the two
// extenders the pages declare, with the properties their markup sets. The watermark shows its
// text as the target box's placeholder; the calendar adds no pop-up and leaves the target a
// plain text box into which the date is typed as dd/MM/yyyy.
using System.Web.UI;
using System.Web.UI.WebControls;

namespace AjaxControlToolkit
{
    public class CalendarExtender : Control
    {
        public string TargetControlID { get; set; }
        public string Format { get; set; }
        public string PopupButtonID { get; set; }
    }

    public class TextBoxWatermarkExtender : Control
    {
        public string TargetControlID { get; set; }
        public string WatermarkText { get; set; }

        protected override void OnPreRender(System.EventArgs e)
        {
            base.OnPreRender(e);
            WebControl target = NamingContainer.FindControl(TargetControlID) as WebControl;
            if (target != null)
            {
                target.Attributes["placeholder"] = WatermarkText;
            }
        }
    }
}

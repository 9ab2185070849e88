// Stand-in for System.Web.DataVisualization, which is not part of Mono and not served by
// NuGet. It holds only the Chart control that CHART.aspx declares.
using System.Web.UI.WebControls;

namespace System.Web.UI.DataVisualization.Charting
{
    public class Chart : DataBoundControl
    {
    }
}

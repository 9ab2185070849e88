// Stand-in for System.Web.DataVisualization, which is not part of Mono and not served by
// NuGet. It holds only the Chart control that CHART.aspx declares, with the members its markup
// sets. It binds its data source as a data-bound control does and, drawing no image, renders
// each series' points (X and Y) as a plain HTML table.
using System.Collections;
using System.Collections.Generic;
using System.Web.UI.WebControls;

namespace System.Web.UI.DataVisualization.Charting
{
    [ParseChildren(true)]
    public class Chart : DataBoundControl
    {
        [PersistenceMode(PersistenceMode.InnerProperty)]
        public List<Series> Series { get; } = new List<Series>();

        [PersistenceMode(PersistenceMode.InnerProperty)]
        public List<ChartArea> ChartAreas { get; } = new List<ChartArea>();

        protected override HtmlTextWriterTag TagKey => HtmlTextWriterTag.Table;

        protected override void PerformDataBinding(IEnumerable data)
        {
            foreach (var s in Series)
            {
                s.Points.Clear();
                if (data == null) continue;
                foreach (var row in data)
                {
                    var y = DataBinder.GetPropertyValue(row, s.YValueMembers);
                    s.Points.Add(new[] { DataBinder.GetPropertyValue(row, s.XValueMember), y is DBNull ? null : (object)Convert.ToDouble(y) });
                }
            }
        }

        protected override void RenderContents(HtmlTextWriter writer)
        {
            writer.Write("<tr><th>Series</th><th>X</th><th>Y</th></tr>");
            foreach (var s in Series)
                foreach (var p in s.Points)
                    writer.Write("<tr><td>{0}</td><td>{1}</td><td>{2}</td></tr>", HttpUtility.HtmlEncode(s.Name),
                        HttpUtility.HtmlEncode(Convert.ToString(p[0])), HttpUtility.HtmlEncode(Convert.ToString(p[1])));
        }
    }

    public class Series
    {
        public string Name { get; set; }
        public string XValueMember { get; set; }
        public string YValueMembers { get; set; }
        internal List<object[]> Points { get; } = new List<object[]>();
    }

    public class ChartArea
    {
        public string Name { get; set; }
    }
}

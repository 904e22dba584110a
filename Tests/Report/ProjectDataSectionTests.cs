using System;
using System.Globalization;
using System.Runtime.CompilerServices;
using PrideZa.Connections.Report.Providers;
using SyneLin.WsLibCssService;
using Xunit;
using Project = ConModeler.Data.ProjectData;

namespace Tests.Report
{
    public class ProjectDataSectionTests
    {
        private static string Build(Project project) =>
            new PrideZa.Connections.Report.Sections.ProjectData(CultureInfo.InvariantCulture, new ConnectionChecksResourceProvider(CultureInfo.InvariantCulture), project).BuildAsync(default).Result;

        // the project chapter shows the project's name, number, author and description HTML-encoded,
        // its date as the report culture's short date (invariant: MM/dd/yyyy) and its design code by
        // the code's own caption; a code without a caption is refused
        [Fact]
        public void ProjectChapterShowsTheProjectAndItsCode()
        {
            var project = new Project { Name = "Hall A&B", Number = "P-7", Author = "Eva", Description = "<roof>", Date = new DateTime(2026, 3, 5), CountryCode = CodeType.AISC360_16 };

            string html = Build(project);

            Assert.Contains("Hall A&amp;B", html);
            Assert.Contains("&lt;roof&gt;", html);
            Assert.Contains("<td>03/05/2026</td>", html);
            Assert.Contains("<td>ProjectData_CountryCodeAmerican</td>", html);
            Assert.Throws<SwitchExpressionException>(() => Build(new Project { CountryCode = CodeType.SIA }));
        }
    }
}

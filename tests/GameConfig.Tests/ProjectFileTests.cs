/*
 * Tests how ProjectManager's private override sets shape the XML serialization of
 * CallarelGameConfiguration, by fetching them through reflection and building an XmlSerializer
 * from each. SampleProject carries a Publisher attribute on the root and a Notes element in the
 * first column, neither of which the model declares. With the serialization overrides those two
 * are kept in AllAttributes and AllElements and written back on save. With the validation
 * overrides they raise the serializer's unknown-attribute and unknown-element events instead. A
 * third test round-trips a new project to show that its empty collections come back empty rather
 * than null.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;
using System.Xml.Serialization;
using GameConfig.IO;
using GameConfig.Model;
using GameConfig.ViewModel;
using Xunit;

namespace GameConfig.Tests
{
    /// <summary>
    /// Project files as ProjectManager reads and writes them, through its own serializer
    /// overrides.
    /// </summary>
    public class ProjectFileTests
    {
        /// <summary>
        /// Column 2 is a Ratio whose two ColumnInput entries both name column 1, with ordinals 0
        /// and 1, and RankingColumns names column 2. The tests check that these come through by
        /// count and value.
        /// </summary>
        private const string SampleProject =
            "<?xml version=\"1.0\" encoding=\"utf-8\"?>\n" +
            "<CallarelGameConfiguration GameTitle=\"Sample\" ConfigVersion=\"1.0\" FileVersion=\"3\" Publisher=\"kept\">\n" +
            "  <LeaderboardsConfiguration>\n" +
            "    <Inputs>\n" +
            "      <Input Id=\"1\" Name=\"Score\" DataType=\"int\" MinVal=\"0\" MaxVal=\"100\" />\n" +
            "    </Inputs>\n" +
            "    <Categories>\n" +
            "      <Category Name=\"Easy\" />\n" +
            "    </Categories>\n" +
            "    <Leaderboards>\n" +
            "      <Leaderboard Id=\"1\" Name=\"HighScore\" EntryExpiration=\"0\" ResetType=\"Never\">\n" +
            "        <CategoryPermutations>\n" +
            "          <CategoryPermutation Value=\"Easy\" />\n" +
            "        </CategoryPermutations>\n" +
            "        <Columns>\n" +
            "          <Column Id=\"1\" Name=\"Best\" Ordinal=\"0\">\n" +
            "            <Aggregation Type=\"Max\">\n" +
            "              <GameInput InputId=\"1\" />\n" +
            "            </Aggregation>\n" +
            "            <Notes>kept too</Notes>\n" +
            "          </Column>\n" +
            "          <Column Id=\"2\" Name=\"Rate\" Ordinal=\"1\">\n" +
            "            <Aggregation Type=\"Ratio\" ConditionalOnColumnId=\"1\">\n" +
            "              <ColumnInput ColumnId=\"1\" Ordinal=\"0\" />\n" +
            "              <ColumnInput ColumnId=\"1\" Ordinal=\"1\" />\n" +
            "            </Aggregation>\n" +
            "          </Column>\n" +
            "        </Columns>\n" +
            "        <RankingColumns>\n" +
            "          <ColumnInput ColumnId=\"2\" Ordinal=\"0\" />\n" +
            "        </RankingColumns>\n" +
            "      </Leaderboard>\n" +
            "    </Leaderboards>\n" +
            "  </LeaderboardsConfiguration>\n" +
            "</CallarelGameConfiguration>\n";

        /// <summary>
        /// overridesMethod must name a non-public static method of ProjectManager that takes no
        /// arguments and returns XmlAttributeOverrides. A wrong name makes GetMethod return null
        /// and the Invoke call throw.
        /// </summary>
        private static XmlSerializer ProjectSerializer(string overridesMethod)
        {
            MethodInfo method = typeof(ProjectManager).GetMethod(overridesMethod, BindingFlags.NonPublic | BindingFlags.Static);
            return new XmlSerializer(typeof(CallarelGameConfiguration), (XmlAttributeOverrides)method.Invoke(null, null));
        }

        private static CallarelGameConfiguration Read(XmlSerializer serializer, string text)
        {
            using (StringReader reader = new StringReader(text))
            {
                return (CallarelGameConfiguration)serializer.Deserialize(reader);
            }
        }

        private static string Write(XmlSerializer serializer, CallarelGameConfiguration project)
        {
            // StringWriter reports UTF-16, so the written declaration says utf-16. The text is
            // only parsed back from a string, where that does not matter.
            using (StringWriter writer = new StringWriter())
            {
                serializer.Serialize(writer, project);
                return writer.ToString();
            }
        }

        [Fact]
        public void OpenThenSave_KeepsTheProjectAndContentTheModelDoesNotDeclare()
        {
            XmlSerializer serializer = ProjectSerializer("GetSerializationOverrides");

            CallarelGameConfiguration project = Read(serializer, SampleProject);

            Assert.Equal("Sample", project.GameTitle);
            Assert.Equal(3, project.FileVersion);
            Leaderboard leaderboard = project.LeaderboardsConfiguration.Leaderboards.Single();
            Assert.Equal("int", project.LeaderboardsConfiguration.Inputs.Single().DataType);
            Assert.Equal("Easy", leaderboard.CategoryPermutations.Single().Value);
            Assert.Equal("1", leaderboard.Columns[0].Aggregation.GameInput.InputId);
            // Ordinals are read as strings, in document order.
            Assert.Equal(new[] { "0", "1" }, leaderboard.Columns[1].Aggregation.ColumnInput.Select(c => c.Ordinal));
            Assert.Equal("2", leaderboard.RankingColumns.Single().ColumnId);
            // Publisher is the only attribute and Notes the only element the model does not map,
            // so AllAttributes and AllElements each hold exactly one entry.
            Assert.Equal("Publisher", project.AllAttributes.Single().Name);
            Assert.Equal("Notes", leaderboard.Columns[0].AllElements.Single().Name);

            // Save raises the version before writing.
            project.FileVersion += 1;
            // FileVersion goes from 3 to 4 before writing, so the saved root must carry
            // FileVersion 4.
            XDocument saved = XDocument.Parse(Write(serializer, project));

            XElement root = saved.Root;
            Assert.Equal("CallarelGameConfiguration", root.Name.LocalName);
            Assert.Equal("kept", (string)root.Attribute("Publisher"));
            Assert.Equal("4", (string)root.Attribute("FileVersion"));
            XElement savedLeaderboard = root.Element("LeaderboardsConfiguration").Element("Leaderboards").Element("Leaderboard");
            List<XElement> savedColumns = savedLeaderboard.Element("Columns").Elements("Column").ToList();
            Assert.Equal("kept too", (string)savedColumns[0].Element("Notes"));
            Assert.Equal("Max", (string)savedColumns[0].Element("Aggregation").Attribute("Type"));
            Assert.Equal(2, savedColumns[1].Element("Aggregation").Elements("ColumnInput").Count());
            Assert.Equal("2", (string)savedLeaderboard.Element("RankingColumns").Element("ColumnInput").Attribute("ColumnId"));

            // The saved file opens again to the same content.
            CallarelGameConfiguration reopened = Read(serializer, saved.ToString());
            // XDocument.ToString leaves out the XML declaration, which the serializer does not
            // need to read the text back.
            Assert.Equal("Notes", reopened.LeaderboardsConfiguration.Leaderboards[0].Columns[0].AllElements.Single().Name);
            Assert.Equal("kept", reopened.AllAttributes.Single().Value);
        }

        [Fact]
        public void OpenValidationPass_ReportsUndeclaredContentAndStillReads()
        {
            // The validation overrides do not map AllAttributes, as the Null assertion below
            // shows, so undeclared content reaches these handlers, which record names in document
            // order.
            XmlSerializer serializer = ProjectSerializer("GetValidationOverrides");
            List<string> unknown = new List<string>();
            serializer.UnknownAttribute += (s, e) => unknown.Add(e.Attr.Name);
            serializer.UnknownElement += (s, e) => unknown.Add(e.Element.Name);

            CallarelGameConfiguration project = Read(serializer, SampleProject);

            // Publisher comes first because it sits on the root, before the Notes element inside
            // the first column.
            Assert.Equal(new[] { "Publisher", "Notes" }, unknown);
            Assert.Null(project.AllAttributes);
            Assert.Equal("HighScore", project.LeaderboardsConfiguration.Leaderboards.Single().Name);
        }

        /// <summary>
        /// The view model constructors subscribe to every collection of the model, so a project
        /// made by New, saved and opened again must come back with none of them null.
        /// </summary>
        [Fact]
        public void NewProjectSavedAndOpened_HasEveryCollection()
        {
            XmlSerializer serializer = ProjectSerializer("GetSerializationOverrides");
            // Builds the model of a new project and one new leaderboard through the view models'
            // ConstructModelContext, then writes and reads it with the same serializer.
            CallarelGameConfiguration project = CallarelGameConfigurationViewModel.ConstructModelContext();
            project.LeaderboardsConfiguration.Leaderboards.Add(LeaderboardViewModel.ConstructModelContext());

            CallarelGameConfiguration reopened = Read(serializer, Write(serializer, project));

            LeaderboardsConfiguration configuration = reopened.LeaderboardsConfiguration;
            // Empty rather than null: each of these collections must be present after the round
            // trip even though the project holds no items, and ResetType must come back as Never.
            Assert.Empty(configuration.Inputs);
            Assert.Empty(configuration.Categories);
            Leaderboard leaderboard = configuration.Leaderboards.Single();
            Assert.Empty(leaderboard.CategoryPermutations);
            Assert.Empty(leaderboard.Columns);
            Assert.Empty(leaderboard.RankingColumns);
            Assert.Equal("Never", leaderboard.ResetType);
        }
    }
}

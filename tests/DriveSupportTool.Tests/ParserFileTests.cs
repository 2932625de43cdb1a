using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml;
using SelsaVan;
using Xunit;

namespace DriveSupportTool.Tests
{
    [CollectionDefinition(nameof(ParserFileTests), DisableParallelization = true)]
    public class WorkingFolderCollection { }

    /// <summary>
    /// Runs ParserFile as CommManager does, over copies of the shipped files (src/Devices/*.xml, which the
    /// program's build copies flat into its output and so into this test's output) in a temporary working folder.
    /// The working folder is process-wide, so these tests run apart from the others.
    /// </summary>
    [Collection(nameof(ParserFileTests))]
    public class ParserFileTests : IDisposable
    {
        private readonly string oldDir = Directory.GetCurrentDirectory();
        private readonly string dir = Path.Combine(Path.GetTempPath(), "parser-" + Guid.NewGuid().ToString("N"));

        public ParserFileTests()
        {
            Directory.CreateDirectory(dir);
            foreach (string f in new[] { "Drives_e.xml", "EoE_64_Axis.xml" })
                File.Copy(Path.Combine(AppContext.BaseDirectory, f), Path.Combine(dir, f));
            Directory.SetCurrentDirectory(dir);
            MessageBox.Shown.Clear();
        }

        public void Dispose()
        {
            Directory.SetCurrentDirectory(oldDir);
            Directory.Delete(dir, true);
        }

        private static ParserFile Load(out int[] results)
        {
            var parser = new ParserFile();
            Assert.Equal(10, parser.StartParser());
            results = Enumerable.Range(0, parser.GetNumDevices()).Select(parser.SetObjectList).ToArray();
            return parser;
        }

        private static ObjectIndx Find(ObjectIndx[] list, string index) { return list.Single(o => o.Index == index); }

        [Fact]
        public void ShippedDictionariesGiveTheFourProductsInOrder()
        {
            ParserFile parser = Load(out int[] results);

            Assert.Equal(new[] { 0, 0, 0, 0 }, results);
            Assert.Empty(MessageBox.Shown);
            Assert.Equal("en-US", ParserFile.Culture);
            for (int i = 0; i < 4; i++)
                Assert.Equal(gConst.ProductTypeArray[i].Trim(), parser.GetSlaveDeviceName(i));

            // A DT object takes its sub-items, with their types and access, from its DataType.
            ObjectIndx[] list = parser.GetObjectList(0);
            SubItem[] store = Find(list, "#x1010").subObject;
            Assert.Equal(4, Find(list, "#x1010").nSubItems);
            Assert.Equal(new[] { "0", "1", "4", "5" }, store.Take(4).Select(s => s.SubIdx));
            Assert.Equal(("USINT", "ro"), (store[0].Type, store[0].AccessRW));
            Assert.Equal(("UDINT", "rw"), (store[1].Type, store[1].AccessRW));

            // The index records (0x3000-0x3009, 0x3100-0x313F) belong to families 2 and 3 only.
            Assert.DoesNotContain(list, o => o.Index.StartsWith("#x31"));
            Assert.Equal(64, parser.GetObjectList(2).Count(o => o.Index.StartsWith("#x31")));
            Assert.Equal(12, Find(parser.GetObjectList(3), "#x313F").nSubItems);
        }

        [Fact]
        public void DeviceBreakingARuleIsReportedAndLeftOut()
        {
            // A plain (non-DT) object with sub-items fails its whole device, and the later devices move up.
            var doc = new XmlDocument();
            doc.Load("Drives_e.xml");
            doc.SelectSingleNode("//Device[2]/Profile/Dictionary/Objects/Object[Index='#x2000']/Info").InnerXml += "<SubItem><Name>Wrong</Name></SubItem>";
            doc.Save("Drives_e.xml");

            ParserFile parser = Load(out int[] results);

            Assert.Equal(new[] { 0, 0x8001, 0, 0 }, results);
            Assert.StartsWith("Error Parser", Assert.Single(MessageBox.Shown));
            Assert.Contains(parser.GetObjectList(1), o => o.Index == "#x3100");
            Assert.Throws<ArgumentOutOfRangeException>(() => parser.GetObjectList(3));
        }

        [Fact]
        public void MalformedFileAbortsTheScan()
        {
            File.WriteAllText("Broken_e.xml", "<EtherCATInfo><Vendor>");

            Assert.Equal(1, new ParserFile().StartParser());
            Assert.Contains("XmlException", Assert.Single(MessageBox.Shown));
        }
    }
}

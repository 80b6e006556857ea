/*
 * Checks the library item collection: storing it to a file and loading it back, refusing a binary
 * file whose serialized objects are of unexpected types, merging names that differ only in case
 * when adding, and ordering items by display name. Every test that uses a file creates a temp file
 * first and deletes it in a finally block, so a failing assertion leaves no file behind.
 */
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using C2HtmlEditor.Settings;
using Common;
using Xunit;

namespace HtmlEditor.Tests
{
    public class LibraryTests
    {
        [Fact]
        public void Library_StoredWithItems_LoadsBack()
        {
            // Path.GetTempFileName already creates an empty file on disk, so the path must be
            // removed even if the test fails before anything is stored.
            string path = Path.GetTempFileName();
            try
            {
                CLibraryItems items = new CLibraryItems();
                CLibraryItem item = new CLibraryItem("Sales");
                item.HtmlTemplates.Bottom.TemplateText = "<p>Regards</p>";
                items.Add(item);
                items.Add(new CLibraryItem("Support"));
                items.StoreInFile(path);

                CLibraryItems loaded = new CLibraryItems();
                loaded.LoadFromFile(path);

                // Sales then Support is both the insertion order and the alphabetical order, so
                // this assertion does not tell those two apart.
                Assert.Equal(new[] { "Sales", "Support" }, loaded.GetItemsNameList());
                // First() is the Sales item, the only one given a bottom template, so this checks
                // that nested template text survives the round trip.
                Assert.Equal("<p>Regards</p>", loaded.First().HtmlTemplates.Bottom.TemplateText);
            }
            finally
            {
                File.Delete(path);
            }
        }

        /// <summary>
        /// With false, the stream holds a version object followed by an ArrayList containing a
        /// DirectoryInfo. With true, an ArrayList takes the version's place and a generic list
        /// follows it. LoadFromFile is expected to throw SerializationException in both cases.
        /// </summary>
        [Theory]
        [InlineData(false)]
        [InlineData(true)]
        public void Library_NamingAnotherType_IsRefused(bool bInVersion)
        {
            string path = Path.GetTempFileName();
            try
            {
                using (FileStream stream = File.Create(path))
                {
                    BinaryFormatter formatter = new BinaryFormatter();
                    formatter.Serialize(stream, bInVersion ? (object)new ArrayList() : new CSettingsVersion(1));
                    formatter.Serialize(stream, bInVersion ? (object)new List<CLibraryItem>() : new ArrayList { new DirectoryInfo(".") });
                }

                Assert.Throws<SerializationException>(() => new CLibraryItems().LoadFromFile(path));
            }
            finally
            {
                File.Delete(path);
            }
        }

        [Fact]
        public void Library_HasItem_IgnoresCaseAsAddDoes()
        {
            CLibraryItems items = new CLibraryItems();
            items.Add(new CLibraryItem("b"));
            // Adding "B" after "b" leaves a single item, and HasItem is expected to apply the same
            // case rule when it looks up "b".
            items.Add(new CLibraryItem("B"));

            Assert.Single(items);
            Assert.True(items.HasItem("b"));
        }

        [Fact]
        public void LibraryItems_SortByName()
        {
            List<CLibraryItem> items = new List<CLibraryItem> { new CLibraryItem("c"), new CLibraryItem("A"), new CLibraryItem("b") };

            // List.Sort relies on CLibraryItem's own comparison, which the expected A, b, c shows
            // orders items by display name.
            items.Sort();

            Assert.Equal(new[] { "A", "b", "c" }, items.Select(i => i.DisplayName));
        }
    }
}

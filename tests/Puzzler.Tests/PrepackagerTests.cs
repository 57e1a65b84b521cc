/*
 * Loads the prepackaged pictures and checks their grouping: one group per category folder, holding
 * only that folder's pictures. Groups are compared as sorted "Category/Name" lists so load order
 * does not matter, and every listed file must exist on disk.
 */
using System.IO;
using System.Linq;
using Puzzler.Prepackaging;
using Xunit;

namespace Puzzler.Tests
{
    public class PrepackagerTests
    {
        [Fact]
        public void LoadGivesEachCategoryFolderWithItsOwnPictures()
        {
            // The groups are materialised once so both assertions read the same groups.
            var loaded = new SimpePrepackager().Load().ToArray();
            var categories = loaded
                .Select(category => category.Select(image => image.Category + "/" + image.Name).OrderBy(name => name).ToArray())
                .OrderBy(category => category[0])
                .ToArray();

            Assert.Equal(new[]
            {
                new[] { "Gradients/Meadow", "Gradients/Sunset" },
                new[] { "Patterns/Checkers", "Patterns/Hexagons" }
            }, categories);
            Assert.All(loaded.SelectMany(category => category), image => Assert.True(File.Exists(image.FullFilePath)));
        }
    }
}

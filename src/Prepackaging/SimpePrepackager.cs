/*
 * Turns each subfolder under a path relative to the working directory into a category, and each
 * file in it into an image entry. Each entry is named without its extension and gets a 0 by 0
 * resolution.
 */
using SFML.System;
using System.Collections.Generic;
using System.IO;

namespace Puzzler.Prepackaging
{
    public class SimpePrepackager : IPrepackager
    {
        private readonly string RelativeLocation = "Resources/Textures/ImagePacks";

        public IEnumerable<PrepackagedCategory> Load()
        {
            // As an iterator, Load reads folders only when the result is enumerated, so a missing
            // folder throws then rather than at the call.
            foreach (var directory in Directory.GetDirectories(RelativeLocation))
            {
                var newCategory = new PrepackagedCategory();
                foreach (var file in Directory.GetFiles(directory))
                {
                    var packagedImage = new PrepackagedImage
                    {
                        Name = Path.GetFileNameWithoutExtension(file),
                        Category = Path.GetFileName(directory),
                        FullFilePath = file,
                        Resolution = new Vector2i(0, 0)
                    };
                    newCategory.Add(packagedImage);
                }

                yield return newCategory;
            }
        }
    }
}

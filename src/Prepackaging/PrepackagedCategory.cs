/*
 * A category is just a list of prepackaged images.
 */
using System.Collections.Generic;

namespace Puzzler.Prepackaging
{
    public class PrepackagedCategory : List<PrepackagedImage>
    {
    }
}

/*
 * Four named values; NotSet comes first, so it is the zero default.
 */
namespace Puzzler.Puzzlers
{
    public enum JigsawType
    {
        NotSet,
        Flat,
        In,
        Out,
    }
}

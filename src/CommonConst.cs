/*
 * Declares CommonConst, a public class in the Common namespace with no members.
 */
using FarPoint.Win.Spread;

namespace Common
{
    public class CommonConst
    {
    }
}

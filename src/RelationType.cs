/*
 * Names the relation one user holds to another: none, followed, or blacklisted.
 */
namespace IO.Operations
{
    /// <summary>
    /// 关系类型
    /// </summary>
    public enum RelationType
    {
        None,
        Follow,
        BlackList,
    }
}

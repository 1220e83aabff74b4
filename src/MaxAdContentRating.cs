/// <summary>
/// None is the first value, so default(MaxAdContentRating) means no rating set.
/// </summary>
public enum MaxAdContentRating
{
    /// <summary>
    /// Ad content rating has not been set.
    /// </summary>
    None,

    /// <summary>
    /// Ad content that is appropriate for general audiences.
    /// </summary>
    G,

    /// <summary>
    /// Ad content appropriate for audiences age 10 and above.
    /// </summary>
    PG,

    /// <summary>
    /// Ad content appropriate for teenage audiences.
    /// </summary>
    T,

    /// <summary>
    /// Ad content that is suitable for mature audiences only.
    /// </summary>
    MA
}

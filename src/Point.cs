/// <summary>
/// Serializable grid position stored as a row and column pair.
/// </summary>
[System.Serializable]
public class Point
{
    public int Row;
    public int Col;

    public Point(int row, int coll)
    {
        Row = row;
        Col = coll;
    }
}

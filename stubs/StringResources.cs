// Stand-in for the program's hidden string table. The published build keeps these strings out of a
// reader's sight; none is decoded here. Each id gives "\" followed by the id (1606 gives "\1606"),
// so every id becomes a path piece, or a marker line, of its own.
public static class StringResources
{
    public static string xtAG5lkuoy(int id)
    {
        return "\\" + id;
    }
}

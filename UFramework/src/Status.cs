/*
 * Holds the general list's sort orders; WindowGeneral keeps the chosen one as an int (the index
 * of the sort button, 0 at the start).
 */
public static class Status
{
    public enum Generalsort
    {
        Bug_Back,
        TransLevel_Earlier,
        Profession_Earlier,
    }
}

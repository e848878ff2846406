/// <summary>
/// BouderArchivment offers the reward once numbercurrent reaches total and done is 0.
/// </summary>
public class Archivment
{
    public int numbercurrent;
    public int total;
    public int done;
}

// SKELETON (temporary): the game server stand-in; the core area writes it.
public static class Program
{
    public static void Main(string[] args) { }
}

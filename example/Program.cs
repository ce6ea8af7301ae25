// SKELETON (temporary): the host's part; written once the game boots.
public static class Program
{
    public static void Main(string[] args) { }
}

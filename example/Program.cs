// placeholder until the host lands
public static class Program
{
    public static void Main()
    {
    }
}

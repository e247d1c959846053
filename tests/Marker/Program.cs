// Test helper: leaves "<its own path>.ran" behind, so a test can see that it was started.
static class Program
{
    static void Main()
    {
        System.IO.File.WriteAllText(System.Reflection.Assembly.GetEntryAssembly().Location + ".ran", "");
    }
}

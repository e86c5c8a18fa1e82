/*
 * Starts Calvinia.exe as a separate process, then exits without waiting for it.
 */
namespace MivaTix
{
    class Program
    {
        static void Main(string[] args)
        {
            System.Diagnostics.Process.Start("Calvinia.exe");
        }
    }
}

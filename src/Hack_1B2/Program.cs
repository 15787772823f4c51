namespace Hack_1B2
{
  static class Program
  {
    /// <summary>
    /// The main entry point for the application.
    /// </summary>
    static void Main(string[] args) {
      // Exceptions from the constructor and Dispose are caught by this outer block, and those from
      // Run by the inner one, so the process ends without an error report.
      try {
        using (Hack_1 game = new Hack_1( ))
          try {
            game.Run( );
          } catch {}
      } catch {}
    }
  }
}

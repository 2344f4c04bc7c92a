namespace ChipmunkChristmas
{
#if WINDOWS || XBOX
    static class Program
    {
        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        static void Main(string[] args)
        {
            using (ChipmunkGame game = new ChipmunkGame())
            {
                game.Run();
            }
        }
    }
#endif
}

using Quasar.Global;

namespace InfinityDanger
{
    static class Program
    {
        #region Static Methods
        static void Main(string[] args)
        {
            // Starts the game at a 1280x720 back buffer.
            XNAGame XNAGame = new XNAGame(1280, 720, true, true, true);
            XNAGame.Run(new InfinityDangerGame());
        }
        #endregion Static Methods
    }
}

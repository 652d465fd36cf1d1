/*
 * Loads every piece definition once from the "Pieces" XML content asset and indexes them by name.
 * It also keeps a separate list of the pieces flagged for random use, together with their summed
 * weight. Callers then draw a weighted random definition or build a Piece by name.
 */
using System.Collections.Generic;
using Quasar.ContentPipeline;
using Quasar.Global;
using System.Xml.Linq;
using Microsoft.Xna.Framework;

namespace InfinityDanger.Logic.Boss
{
    static class PieceDefinitionManager
    {
        private const string DEFINITIONS_FILE = "Pieces";
        public const string PIECES_DIR = "Pieces/";

        private static List<PieceDefinition> randomPiecesList;
        private static float totalRandomWeight;

        private static Dictionary<string, PieceDefinition> pieces;

        /// <summary>
        /// Runs on first use of the class, so loading happens lazily and only once.
        /// </summary>
        static PieceDefinitionManager()
        {
            LoadPieces();
        }

        public static List<PieceDefinition> RandomPiecesList { get { return randomPiecesList; } }
        public static Dictionary<string, PieceDefinition> Pieces { get { return pieces; } }

        private static void LoadPieces()
        {
            randomPiecesList = new List<PieceDefinition>();
            pieces = new Dictionary<string, PieceDefinition>();

            
            XmlSource file = Engine.ContentManager.Load<XmlSource>(DEFINITIONS_FILE);
            XDocument doc = XDocument.Parse(file.XmlCode);

            foreach (XElement xe in doc.Root.Elements())
            {
                PieceDefinition def = PieceDefinition.FromXml(xe);

                if (def.EligibleForRandom)
                {
                    totalRandomWeight += def.Weight;
                    randomPiecesList.Add(def);
                }

                // Dictionary.Add throws ArgumentException on a duplicate name, which aborts the
                // load.
                pieces.Add(def.Name, def);
            }
        }

        public static PieceDefinition GetRandomPieceDefinition
        {
            get
            {
                // Weighted pick over the random list. With weights 1 and 3 (total 4) and r = 2.5,
                // the running sum 1 is not above r but 4 is, so the second piece is returned.
                float r = GameMath.Random.NextFloat(totalRandomWeight);
                float sumWeights = 0f;
                foreach (PieceDefinition pDef in randomPiecesList)
                {
                    sumWeights += pDef.Weight;
                    if (sumWeights > r)
                        return pDef;
                }
                // Reached only if float rounding leaves no sum above r; an empty random list
                // throws here.
                return randomPiecesList[0];
            }
        }

        public static Piece CreatePiece(string name, Stage stage, bool flipX, bool flipY)
        {
            PieceDefinition def;

            if (pieces.TryGetValue(name, out def))
            {
                return new Piece(stage, def, flipX, flipY);
            }
            // Unknown names return null instead of throwing.
            return null;
        }
    }
}

// Stand-in for FarseerPhysics.Common.Decomposition.BayazitDecomposer: convex partition of an outline.
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;

namespace FarseerPhysics.Common.Decomposition
{
    /// <summary>
    /// Splits a simple polygon into convex parts: ear-clipping triangulation, then Hertel-Mehlhorn
    /// merging of neighbouring parts while the union stays convex.
    /// </summary>
    public static class BayazitDecomposer
    {
        #region Fields

        private const float Epsilon = 1e-5f;

        #endregion

        #region Methods

        /// <summary>
        /// Returns convex counter-clockwise parts that together cover the given simple outline
        /// (either winding). The outline itself is not changed.
        /// </summary>
        public static List<Vertices> ConvexPartition(Vertices vertices)
        {
            Vertices outline = new Vertices();
            foreach (Vector2 v in vertices)
            {
                if (outline.Count == 0 || Vector2.DistanceSquared(outline[outline.Count - 1], v) > Epsilon)
                {
                    outline.Add(v);
                }
            }
            while (outline.Count > 1 && Vector2.DistanceSquared(outline[0], outline[outline.Count - 1]) <= Epsilon)
            {
                outline.RemoveAt(outline.Count - 1);
            }
            outline.ForceCounterClockWise();

            List<List<int>> parts = Triangulate(outline);
            // Merging continues while the union stays convex, with no limit on a part's corner
            // count. In Farseer, parts are kept within Settings.MaxPolygonVertices, so the
            // fixtures made from them are too. Here one part can hold far more corners, which this
            // stub's fixtures accept.
            bool merged = true;
            while (merged)
            {
                merged = false;
                for (int i = 0; i < parts.Count && !merged; i++)
                {
                    for (int j = i + 1; j < parts.Count && !merged; j++)
                    {
                        List<int> union = Merge(parts[i], parts[j]);
                        if (union != null && IsConvex(outline, union))
                        {
                            parts[i] = union;
                            parts.RemoveAt(j);
                            merged = true;
                        }
                    }
                }
            }

            List<Vertices> result = new List<Vertices>(parts.Count);
            foreach (List<int> part in parts)
            {
                Vertices convex = new Vertices();
                foreach (int index in part)
                {
                    convex.Add(outline[index]);
                }
                result.Add(convex);
            }
            return result;
        }

        private static float Cross(Vector2 a, Vector2 b, Vector2 c)
        {
            return (b.X - a.X) * (c.Y - a.Y) - (b.Y - a.Y) * (c.X - a.X);
        }

        private static List<List<int>> Triangulate(Vertices outline)
        {
            List<List<int>> triangles = new List<List<int>>();
            List<int> ring = new List<int>();
            for (int i = 0; i < outline.Count; i++)
            {
                ring.Add(i);
            }

            while (ring.Count > 3)
            {
                int ear = -1;
                for (int i = 0; i < ring.Count && ear < 0; i++)
                {
                    if (IsEar(outline, ring, i))
                    {
                        ear = i;
                    }
                }
                if (ear < 0)
                {
                    // Only degenerate (collinear or self-touching) corners are left: drop the flattest.
                    float flattest = float.MaxValue;
                    for (int i = 0; i < ring.Count; i++)
                    {
                        float cross = Math.Abs(Cross(outline[ring[(i + ring.Count - 1) % ring.Count]], outline[ring[i]], outline[ring[(i + 1) % ring.Count]]));
                        if (cross < flattest)
                        {
                            flattest = cross;
                            ear = i;
                        }
                    }
                    ring.RemoveAt(ear);
                    continue;
                }
                triangles.Add(new List<int> { ring[(ear + ring.Count - 1) % ring.Count], ring[ear], ring[(ear + 1) % ring.Count] });
                ring.RemoveAt(ear);
            }
            if (ring.Count == 3 && Math.Abs(Cross(outline[ring[0]], outline[ring[1]], outline[ring[2]])) > Epsilon)
            {
                triangles.Add(ring);
            }
            return triangles;
        }

        private static bool IsEar(Vertices outline, List<int> ring, int i)
        {
            int prev = ring[(i + ring.Count - 1) % ring.Count];
            int next = ring[(i + 1) % ring.Count];
            Vector2 a = outline[prev];
            Vector2 b = outline[ring[i]];
            Vector2 c = outline[next];
            if (Cross(a, b, c) <= Epsilon)
            {
                return false;
            }
            foreach (int k in ring)
            {
                if (k == prev || k == ring[i] || k == next)
                {
                    continue;
                }
                Vector2 p = outline[k];
                if (Cross(a, b, p) >= -Epsilon && Cross(b, c, p) >= -Epsilon && Cross(c, a, p) >= -Epsilon)
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Joins two counter-clockwise parts along an edge they share (a to b in one, b to a in the
        /// other), or returns null if they share none.
        /// </summary>
        private static List<int> Merge(List<int> first, List<int> second)
        {
            for (int i = 0; i < first.Count; i++)
            {
                int a = first[i];
                int b = first[(i + 1) % first.Count];
                int j = second.IndexOf(b);
                if (j < 0 || second[(j + 1) % second.Count] != a)
                {
                    continue;
                }
                List<int> union = new List<int>(first.Count + second.Count - 2);
                for (int k = 0; k < first.Count; k++)
                {
                    union.Add(first[(i + 1 + k) % first.Count]);
                }
                for (int k = 2; k < second.Count; k++)
                {
                    union.Add(second[(j + k) % second.Count]);
                }
                return union;
            }
            return null;
        }

        private static bool IsConvex(Vertices outline, List<int> part)
        {
            for (int i = 0; i < part.Count; i++)
            {
                Vector2 a = outline[part[i]];
                Vector2 b = outline[part[(i + 1) % part.Count]];
                Vector2 c = outline[part[(i + 2) % part.Count]];
                if (Cross(a, b, c) < -Epsilon)
                {
                    return false;
                }
            }
            return true;
        }

        #endregion
    }
}

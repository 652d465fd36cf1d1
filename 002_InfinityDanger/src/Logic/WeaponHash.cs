/*
 * Spatial hash that sorts the boss's weapons into square grid cells, 96 units on a side, so that
 * proximity queries scan only the cells under the query area. Update rebuilds the cells by walking
 * the attachment tree from the boss core and descending through pieces. It must run after weapons
 * move and before queries, or the queries see old positions. GetNearWeapons returns every weapon
 * within a radius, optionally sorted by distance, and GetNearestEnemy returns the closest one.
 * PairID packs two ints into a single long key by overlapping the fields.
 */
using System;
using System.Collections.Generic;
using InfinityDanger.Logic.Boss;
using Microsoft.Xna.Framework;
using Quasar.Global;

namespace InfinityDanger.Logic
{
    class WeaponHash : IComparer<Weapon>
    {
        /// <summary>
        /// Cell edge length in world units. Coordinates are multiplied by the inverse to get a cell
        /// index; for example, x = 200 gives (int)(200 / 96) = 2.
        /// </summary>
        const float CellSize = 96.0f;
        const float CellSizeInv = 1.0f / CellSize;

        /// <summary>
        /// Keyed by packed cell coordinates. On a rebuild the lists are cleared rather than
        /// removed, so buckets for empty cells remain and are reused.
        /// </summary>
        private Dictionary<long, List<Weapon>> hash;
        /// <summary>
        /// Reused result buffer. The list returned by GetNearWeapons is overwritten by the next
        /// call, so a caller that keeps it must copy it.
        /// </summary>
        private List<Weapon> weaponsList = new List<Weapon>();
        private Stage stage;
        private Vector2 sortSourcePosition;

        public WeaponHash(Stage stage)
        {
            hash = new Dictionary<long, List<Weapon>>(1024);
            this.stage = stage;
        }

        public void Update()
        {
            FillHash();
        }

        private void AddWeapon(Weapon weapon)
        {
            // The cast truncates toward zero, so -95.9 and 95.9 both land in cell 0. The queries
            // use the same truncation, which keeps bucket and lookup indices consistent.
            int x = (int)(weapon.Transform.WorldTranslation.X * CellSizeInv);
            int y = (int)(weapon.Transform.WorldTranslation.Y * CellSizeInv);

            long result = PairID.GetHash(x, y);

            List<Weapon> weapons;

            if (!hash.TryGetValue(result, out weapons))
            {
                weapons = new List<Weapon>(20);
                hash.Add(result, weapons);
            }

            weapons.Add(weapon);
        }

        /// <summary>
        /// Clears every bucket and then re-adds weapons at their current positions, so the grid
        /// reflects only the present attachment tree.
        /// </summary>
        private void FillHash()
        {
            foreach (List<Weapon> list in hash.Values)
            {
                list.Clear();
            }

            // Requires stage.Boss and its Core to be set whenever Update runs.
            foreach (AttachmentPoint element in stage.Boss.Core.Attachments)
            {
                AddAttachment(element.AttachedItem);
            }
        }

        /// <summary>
        /// An item that is a Weapon is put into a bucket, and an item that is a Piece has its own
        /// attachments visited recursively. A null AttachedItem matches neither cast and is
        /// skipped.
        /// </summary>
        private void AddAttachment(Attachable a)
        {
            Weapon weapon = a as Weapon;

            if (weapon != null)
            {
                AddWeapon(weapon);
            }

            Piece piece = a as Piece;

            if (piece != null)
            {
                foreach (AttachmentPoint p in piece.Attachments)
                {
                    AddAttachment(p.AttachedItem);
                }
            }
        }

        public List<Weapon> GetNearWeapons(Vector2 position, float radius, bool sort)
        {
            weaponsList.Clear();
            float radiusSquared = radius * radius;

            // Cell range covering the square around the circle. For example, position (100, 100)
            // with radius 50 gives cells 0 to 1 on each axis, so four cells are scanned.
            int minX = (int)((position.X - radius) * CellSizeInv);
            int maxX = (int)((position.X + radius) * CellSizeInv);
            int minY = (int)((position.Y - radius) * CellSizeInv);
            int maxY = (int)((position.Y + radius) * CellSizeInv);

            for (int i = minX; i <= maxX; i++)
            {
                for (int j = minY; j <= maxY; j++)
                {
                    long result = PairID.GetHash(i, j);

                    List<Weapon> weapons;

                    if (hash.TryGetValue(result, out weapons))
                    {
                        foreach (Weapon w in weapons)
                        {
                            // The cells only narrow the search. This exact squared-distance test
                            // drops weapons that sit in the corners of the square but outside the
                            // circle.
                            if (Vector2.DistanceSquared(w.Transform.WorldTranslation, position) <= radiusSquared)
                            {
                                weaponsList.Add(w);
                            }
                        }
                    }
                }
            }

            if (sort)
            {
                // The comparer reads this field, so it has to be set before Sort runs.
                sortSourcePosition = position;
                weaponsList.Sort(this);
            }

            return weaponsList;
        }

        public Weapon GetNearestEnemy(Vector2 position, float radius)
        {
            int minX = (int)((position.X - radius) * CellSizeInv);
            int maxX = (int)((position.X + radius) * CellSizeInv);
            int minY = (int)((position.Y - radius) * CellSizeInv);
            int maxY = (int)((position.Y + radius) * CellSizeInv);

            Weapon ret = null;
            // Starting from the squared radius means only weapons inside the radius qualify.
            // Because the test is <=, a later weapon at an equal distance replaces an earlier one.
            float retDist = radius * radius;

            for (int i = minX; i <= maxX; i++)
            {
                for (int j = minY; j <= maxY; j++)
                {
                    long result = PairID.GetHash(i, j);

                    List<Weapon> weapons;

                    if (hash.TryGetValue(result, out weapons))
                    {
                        foreach (Weapon w in weapons)
                        {
                            float dist = Vector2.DistanceSquared(w.Transform.WorldTranslation, position);
                            if (dist <= retDist)
                            {
                                retDist = dist;
                                ret = w;
                            }
                        }
                    }
                }
            }

            // Null when no weapon lies within the radius.
            return ret;
        }

        /// <summary>
        /// Orders weapons by squared distance to sortSourcePosition, nearest first. Squaring keeps
        /// the order of non-negative distances, so no square root is needed.
        /// </summary>
        int IComparer<Weapon>.Compare(Weapon x, Weapon y)
        {
            float x2 = Vector2.DistanceSquared(x.Transform.WorldTranslation, sortSourcePosition);
            float y2 = Vector2.DistanceSquared(y.Transform.WorldTranslation, sortSourcePosition);
            return x2.CompareTo(y2);
        }
    }

    /// <summary>
    /// The explicit layout overlaps the long with two ints, so writing lowID and highID builds the
    /// 64-bit key without shifting.
    /// </summary>
    [System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Explicit)]
    public struct PairID
    {
        [System.Runtime.InteropServices.FieldOffset(0)]
        private long ID;
        [System.Runtime.InteropServices.FieldOffset(0)]
        private int lowID;
        [System.Runtime.InteropServices.FieldOffset(4)]
        private int highID;

        /// <summary>
        /// Independent of argument order: the smaller id always goes into lowID, so GetId(3, 7) and
        /// GetId(7, 3) give the same key.
        /// </summary>
        public static long GetId(int id1, int id2)
        {
            PairID pair;
            pair.ID = 0;

            if (id1 > id2)
            {
                pair.lowID = id2;
                pair.highID = id1;
            }
            else
            {
                pair.lowID = id1;
                pair.highID = id2;
            }
            return pair.ID;
        }

        /// <summary>
        /// Depends on argument order, unlike GetId: GetHash(1, 2) and GetHash(2, 1) differ, which
        /// keeps grid cells (x, y) and (y, x) apart.
        /// </summary>
        public static long GetHash(int value1, int value2)
        {
            PairID pair;
            pair.ID = 0;
            pair.lowID = value1;
            pair.highID = value2;
            return pair.ID;
        }

        /// <summary>
        /// Reverses GetHash by splitting a key back into its two halves.
        /// </summary>
        public static void GetIds(long id, out int id1, out int id2)
        {
            PairID pair;
            pair.lowID = 0;
            pair.highID = 0;
            pair.ID = id;
            id1 = pair.lowID;
            id2 = pair.highID;

        }
    }
}

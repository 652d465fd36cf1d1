// Stand-in for the framework's simple high score: a record with gamertag, score, time and locality.
using System;
using System.Globalization;
using System.Text;
using Microsoft.Xna.Framework.Net;

namespace Quasar.GameUtils.Scores
{
    /// <summary>
    /// A high score with one number. Its text form is exactly three fields (gamertag;time;score):
    /// subclasses append their own fields and checksum and check it when decoding.
    /// </summary>
    public class SimpleHighscore : Highscore, ISimpleHighscore
    {
        #region Fields

        private long score;

        #endregion

        #region Properties

        /// <summary>
        /// The score.
        /// </summary>
        public long Score
        {
            get { return score; }
            set { score = value; }
        }

        #endregion

        #region Constructors

        /// <summary>
        /// An empty entry, to be filled by decoding or reading.
        /// </summary>
        public SimpleHighscore()
        {
        }

        /// <summary>
        /// An entry of the gamer's score made at the given time.
        /// </summary>
        public SimpleHighscore(string gamertag, long score, DateTime when, bool isLocal)
            : base(gamertag, when, isLocal)
        {
            this.score = score;
        }

        #endregion

        #region Methods

        /// <summary>
        /// Writes gamertag;time;score.
        /// </summary>
        public override void Encode(StringBuilder sb)
        {
            DoEncode(sb);
        }

        /// <summary>
        /// Reads gamertag;time;score; false when malformed.
        /// </summary>
        protected override bool Decode(string[] data)
        {
            return DoDecode(data);
        }

        /// <summary>
        /// Writes the base fields and the score.
        /// </summary>
        protected override void DoEncode(StringBuilder sb)
        {
            base.DoEncode(sb);
            sb.Append(';');
            sb.Append(score.ToString(CultureInfo.InvariantCulture));
        }

        /// <summary>
        /// Reads the base fields and the score at index 2.
        /// </summary>
        protected override bool DoDecode(string[] data)
        {
            if (data.Length < 3 || !long.TryParse(data[2], NumberStyles.Integer, CultureInfo.InvariantCulture, out score))
            {
                return false;
            }
            return base.DoDecode(data);
        }

        /// <summary>
        /// Writes the base fields and the score to a packet.
        /// </summary>
        public override void Write(PacketWriter wr)
        {
            base.Write(wr);
            wr.Write(score);
        }

        /// <summary>
        /// Reads the base fields and the score from a packet.
        /// </summary>
        public override bool Read(PacketReader rd)
        {
            if (!base.Read(rd))
            {
                return false;
            }
            score = rd.ReadInt64();
            return true;
        }

        /// <summary>
        /// Whether the other entry is the same score: same gamer, time and score.
        /// </summary>
        public override bool Equals(Highscore other)
        {
            SimpleHighscore simple = other as SimpleHighscore;
            return simple != null && simple.score == score && base.Equals(other);
        }

        #endregion
    }
}

// Stand-in for the framework's simple high score: a record with gamertag, score, time and locality.
using System;
using System.Globalization;
using System.Text;
using Microsoft.Xna.Framework.Net;

namespace Quasar.GameUtils.Scores
{
    /// <summary>
    /// Its text form is exactly three fields (gamertag;time;score): subclasses append their own fields and
    /// checksum and check it when decoding.
    /// </summary>
    public class SimpleHighscore : Highscore, ISimpleHighscore
    {
        #region Fields

        private long score;

        #endregion

        #region Properties

        public long Score
        {
            get { return score; }
            set { score = value; }
        }

        #endregion

        #region Constructors

        /// <summary>Empty, to be filled by decoding or reading.</summary>
        public SimpleHighscore()
        {
        }

        public SimpleHighscore(string gamertag, long score, DateTime when, bool isLocal)
            : base(gamertag, when, isLocal)
        {
            this.score = score;
        }

        #endregion

        #region Methods

        /// <summary>Writes gamertag;time;score, with no checksum.</summary>
        public override void Encode(StringBuilder sb)
        {
            DoEncode(sb);
        }

        /// <summary>Checks no checksum; false when malformed.</summary>
        protected override bool Decode(string[] data)
        {
            return DoDecode(data);
        }

        protected override void DoEncode(StringBuilder sb)
        {
            base.DoEncode(sb);
            sb.Append(';');
            sb.Append(score.ToString(CultureInfo.InvariantCulture));
        }

        /// <summary>The score is at index 2; false when malformed.</summary>
        protected override bool DoDecode(string[] data)
        {
            if (data.Length < 3 || !long.TryParse(data[2], NumberStyles.Integer, CultureInfo.InvariantCulture, out score))
            {
                return false;
            }
            return base.DoDecode(data);
        }

        public override void Write(PacketWriter wr)
        {
            base.Write(wr);
            wr.Write(score);
        }

        public override bool Read(PacketReader rd)
        {
            if (!base.Read(rd))
            {
                return false;
            }
            score = rd.ReadInt64();
            return true;
        }

        /// <summary>Same gamer, time and score.</summary>
        public override bool Equals(Highscore other)
        {
            SimpleHighscore simple = other as SimpleHighscore;
            return simple != null && simple.score == score && base.Equals(other);
        }

        #endregion
    }
}

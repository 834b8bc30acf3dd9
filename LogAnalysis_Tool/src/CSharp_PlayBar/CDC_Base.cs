/*
 * Plain data carriers: one log file's lines with its validity flag, channel counts and IC type,
 * and a pairing of a stream position with a keyword.
 */
using System.Collections.Generic;

namespace CSharp_PlayBar
{
    public class CdcLogContent
    {
        public string fn;
        public List<string> content;
        public bool isValidFile;
        public int iChannelX;
        public int iChannelY;
        public string IC_type;
        public int m_idx;
    }

    public struct ID_Position
    {
        public long Position;
        public string KeyWord;
        public ID_Position(long _Position, string _KeyWord)
        {
            Position = _Position;
            KeyWord = _KeyWord;
        }
    }
}

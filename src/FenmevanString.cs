/*
 * Strips characters whose Unicode code points fall in a registered set of inclusive ranges, mostly
 * symbols, emoji and several scripts, while Hangul jamo ranges sit in a second list that applies
 * only on request. The constructor loads both lists from flat pairs of numbers, and more ranges
 * can be added at run time. RemoveUnvalidatedCharacters walks the string, joins surrogate pairs
 * into one code point, asks isValidateCharacter whether that point lies in a range, and copies
 * everything else to the output.
 */
using System.Text;
using System.Collections.Generic;

public class FenmevanString
{
    /// <summary>
    /// Created eagerly, so Instance normally returns this object; instances made with the public
    /// constructor keep their own lists.
    /// </summary>
    private static FenmevanString _Instance = new FenmevanString();
    private List<CharactorValidateRangeData> _charactorValidateRangeDataList = new List<CharactorValidateRangeData>();
    private List<CharactorValidateRangeData> _HangulJamocharactorValidateRangeDataList = new List<CharactorValidateRangeData>();

    /// <summary>
    /// One range of code points; both bounds are inclusive because matching uses &gt;= and &lt;=,
    /// and nothing checks that min is not above max.
    /// </summary>
    public class CharactorValidateRangeData
    {
        public int min;
        public int max;

        public CharactorValidateRangeData(int min, int max)
        {
            this.min = min;
            this.max = max;
        }
    }

    public FenmevanString()
    {
        // 이모지, 기타 세계 문자들
        int[] charactorValidateRangeArr = new int[]
        {
            0x2700, 0x27BF,
            0x1F600, 0x1F64F,
            0x1F300, 0x1F5FF,
            0x1F900, 0x1F9FF,
            0x1F680, 0x1F6FF,
            0x1F700, 0x1F77F,
            0x10190, 0x101CF,
            0x20A0, 0x20CF,
            0x2600, 0x26FF,
            0x1F030, 0x1F09F,
            0x1F000, 0x1F02F,
            0x1F0A0, 0x1F0FF,
            0x2B00, 0x2BFF,
            0x4DC0, 0x4DFF,
            0x1D300, 0x1D35F,
            0x2000, 0x206F,
            0xFFF0, 0xFFFF,
            0xE0000, 0xE007F,
            0xFE00, 0xFE0F,
            0xE000, 0xF8FF,
            0x2800, 0x28FF,
            0x1D100, 0x1D1FF,
            0x1D200, 0x1D24F,
            0x1D000, 0x1D0FF,
            0x1BC00, 0x1BC9F,
            0x1BCA0, 0x1BCAF,
            0x1D800, 0x1DAAF,
            0x2000, 0x206F,
            0x2E00, 0x2E7F,
            0x3000, 0x303F,
            0x16FE0, 0x16FFF,
            0xFE30, 0xFE4F,
            0xFF00, 0xFF0F,
            0xFF1A, 0xFFEF,
            0xFE50, 0xFE6F,
            0xFE10, 0xFE1F,
            0x2100, 0x214F,
            0x10190, 0x101CF,
            0x1D400, 0x1D7FF,
            0x1EE00, 0x1EEFF,
            0x2460, 0x24FF,
            0x1F100, 0x1F1FF,
            0x3300, 0x33FF,
            0x2100, 0x214F,
            0x2300, 0x23FF,
            0x2400, 0x243F,
            0x2440, 0x245F,
            0xA830, 0xA83F,
            0x102E0, 0x102FF,
            0x1D360, 0x1D37F,
            0x12400, 0x1247F,
            0x2150, 0x218F,
            0x10E60, 0x10E7F,
            0x111E0, 0x111FF,
            0x2070, 0x209F,
            0x2190, 0x21FF,
            0x27F0, 0x27FF,
            0x2900, 0x297F,
            0x1F800, 0x1F8FF,
            0x1D400, 0x1D7FF,
            0x1EE00, 0x1EEFF,
            0x2100, 0x214F,
            0x2200, 0x22FF,
            0x80, 0xFF,
            0x2A00, 0x2AFF,
            0x27C0, 0x27EF,
            0x2980, 0x29FF,
            0x25A0, 0x25FF,
            0x2500, 0x257F,
            0x2580, 0x259F,
            0x1F780, 0x1F7FF,
            0xFB50, 0xFDFF,
            0x3200, 0x32FF,
            0x0370, 0x03FF, // 그리스 및 콥트어
            0x80, 0xFF,
            0x400, 0x4FF, // 키릴
            0x100, 0x17F, // 라틴어
            0x2B0, 0x2FF, // 레터 변형
        };

        // Jamo ranges are kept apart so the bHangulJamoRemove flag can decide whether they count.
        int[] hangulJamoCharactorValidateRangeArr = new int[]
        {
            //한글 자모
            0x1100, 0x11FF,
            //한글 자모 확장-A
            0xA960, 0xA97F,
            //한글 낱자 보충
            0xD7B0, 0xD7FF,
            //호환용 한글 자모
            0x3130, 0x318F,
        };

        // Each array is read as pairs, entry 2i as min and 2i+1 as max, so an odd length would
        // drop the last number; repeated ranges only add entries, since matching stops at the
        // first hit.
        for (int i = 0; i < charactorValidateRangeArr.Length / 2; ++i)
        {
            AddValidateDataRange(
                charactorValidateRangeArr[i * 2],
                charactorValidateRangeArr[i * 2 + 1]);
        }

        for (int i = 0; i < hangulJamoCharactorValidateRangeArr.Length / 2; ++i)
        {
            AddHangulJamoValidateDataRange(
                hangulJamoCharactorValidateRangeArr[i * 2],
                hangulJamoCharactorValidateRangeArr[i * 2 + 1]);
        }
    }

    public static FenmevanString Instance()
    {
        if (_Instance == null)
            _Instance = new FenmevanString();

        return _Instance;
    }

    public void AddValidateDataRange(int min, int max)
    {
        _charactorValidateRangeDataList.Add(new CharactorValidateRangeData(min, max));
    }

    public void AddHangulJamoValidateDataRange(int min, int max)
    {
        _HangulJamocharactorValidateRangeDataList.Add(new CharactorValidateRangeData(min, max));
    }

    /// <summary>
    /// Clears only the main list; the Hangul jamo ranges stay registered.
    /// </summary>
    public void ClearValidateData()
    {
        _charactorValidateRangeDataList.Clear();
    }

    /// <summary>
    /// 등록된 유니코드 범위에 속하는 문자를 제거한다.
    /// </summary>
    /// <param name="str"></param>
    /// <param name="bHangulJamoRemove"></param>
    /// <param name="pOutStr"></param>
    /// <returns>제거된 문자가 있는경우 true</returns>
    public bool RemoveUnvalidatedCharacters(string str, bool bHangulJamoRemove, out string pOutStr)
    {
        // Null or empty input gives an empty string and false.
        if (string.IsNullOrEmpty(str))
        {
            pOutStr = string.Empty;
            return false;
        }

        StringBuilder resultString = new StringBuilder(str.Length);
        bool bRemove = false;

        for (int i = 0; i < str.Length; ++i)
        {
            // Any high surrogate makes the method return true, even when the pair it starts is
            // kept.
            if (char.IsHighSurrogate(str, i))
            {
                bRemove = true;
            }

            // 유니코드 Surrogate pair 판정(4바이트)
            if (char.IsSurrogatePair(str, i))
            {
                // A valid pair becomes one code point so ranges above 0xFFFF can match; for
                // example U+1F600 lies in 0x1F600–0x1F64F, so "a" + U+1F600 + "b" becomes "ab".
                int charNum = char.ConvertToUtf32(str, i);
                ++i;    // 다음 charater index는 건너 뜀

                if (isValidateCharacter(charNum, bHangulJamoRemove))
                {
                    bRemove = true;
                }
                else
                {
                    resultString.Append(char.ConvertFromUtf32(charNum));
                }
            }
            else
            {
                // A single UTF-16 unit, including a lone surrogate, is checked by its numeric
                // value; U+00E9 lies in 0x80–0xFF and is dropped, while U+AC00 matches no range
                // and is kept.
                if (isValidateCharacter(str[i], bHangulJamoRemove))
                {
                    bRemove = true;
                }
                else
                {
                    resultString.Append(str[i]);
                }
            }
        }

        pOutStr = resultString.ToString();
        return bRemove;
    }

    /// <summary>
    /// True when the point lies in any main range or, only with bHangulJamoRemove set, in a jamo
    /// range; so U+3131 is removed only when the flag is true.
    /// </summary>
    private bool isValidateCharacter(int charNum, bool bHangulJamoRemove)
    {
        // 이모지, 기타 세계 문자들
        foreach (CharactorValidateRangeData cvrd in _charactorValidateRangeDataList)
        {
            if (charNum >= cvrd.min && charNum <= cvrd.max)
            {
                return true;
            }
        }

        if (bHangulJamoRemove)
        {
            //한글 자모
            foreach (CharactorValidateRangeData cvrd in _HangulJamocharactorValidateRangeDataList)
            {
                if (charNum >= cvrd.min && charNum <= cvrd.max)
                {
                    return true;
                }
            }
        }
        

        return false;
    }
}

using UnityEngine;

public class TextFlowController
{

    private const int gapColorTextLength = 8;

    #region PuplicMethod
    public readonly int gapColorFlowTextLength = 7;
    private int PlusLength(int curLength, int gapLength)
    {
        if (curLength > gapLength)
        {
            return curLength - gapLength;
        }
        else
        {
            return 0;
        }
    }

    public bool HasColorText(char aWard, string originalText, int flowcount)
    {
        if (aWard.Equals('['))
        {
            flowcount += 1;
            for (int i = 0; i < 6;i++ )
            {
                if (originalText.Length <= flowcount)
                {
                    return false;
                }
                char checkColor = originalText[flowcount++];
                if(!IsColorAWard(checkColor))
                {
                   return false;
                }
           }
            if (originalText.Length <= flowcount)
            {
                return false;
            }
            char closeColor = originalText[flowcount];
            if (closeColor.Equals(']'))
            {
                return true;
            }

        }
        return false;
    }

    private bool IsColorAWard(char chr)
    {
        string checkchr = chr.ToString();
        int checkint = 0;
        bool ischeck = int.TryParse(checkchr, out checkint);
        if (ischeck)
        {
            if (checkint >= 0 && checkint <= 9)
            {
                return true;
            }
        }

        if (chr == 'A' || chr == 'B' || chr == 'C' || chr == 'D' || chr == 'E' || chr == 'F')
        {
            return true;
        }
        return false;
    }

    private bool IsFindEmptyBlank(int curLength, int maxeadlength)
    {
        if (curLength - maxeadlength > 5)
        {
            return true;
        }
        return false;
    }

    private bool IsInsertNextLine(char aWard, int curLength, int maxLength)
    {
        if (curLength >= maxLength)
        {
            if (aWard.Equals(' ') || aWard.Equals('\n') || aWard.Equals(','))
            {
                return true;
            }
        }

        return false;
    }

    public string GetCopyColorText(string origianlText, int flowCount)
    {
        string makefirstColor =string.Empty;
        for (int i=0;i<8;i++)
        {
            makefirstColor+=origianlText[flowCount++];
        }
        return makefirstColor;
    }
    public string ChangeTextWithLine(string originalText, int readMaxLength, bool IsIgnoreblank)
    {
        int curCheckLength = 0;
        int ignoreColorText = 0;

        int checkWriteLength = 0;
        int initLength = readMaxLength;
        int updateMaxCheckLength = readMaxLength;

        string nextgroup = string.Empty;
        string originalGroup = string.Empty;
        for (; curCheckLength < originalText.Length; curCheckLength++)
        {

            char check = originalText[curCheckLength];


            if (HasColorText(check, originalText, curCheckLength)) //'[FF0000]' 컬러코드는 한글자가 아니니까. 조정해주자.
            {
                ignoreColorText += gapColorTextLength;
                nextgroup += GetCopyColorText(originalText, curCheckLength);
                curCheckLength += gapColorFlowTextLength;
            }
            else
            {
                nextgroup += check;
            }

           if (!IsIgnoreblank)
            {
                int curcheckNextLine = nextgroup.Length - ignoreColorText;

                if (IsFindEmptyBlank(curcheckNextLine, updateMaxCheckLength))// 강제줄 삽입.
                {
                    while (curCheckLength > 0)
                    {
                        char makeNewLine = nextgroup[--curCheckLength];
                        if (makeNewLine.Equals(' ') || makeNewLine.Equals(','))
                        {
                            nextgroup = nextgroup.Remove(curCheckLength);
                            nextgroup += '\n';
                            curCheckLength--;
                            updateMaxCheckLength += initLength;
                            break;
                        }
                    }
                }

                if (IsInsertNextLine(check, curcheckNextLine, updateMaxCheckLength))
                {
                    checkWriteLength = PlusLength(curcheckNextLine, updateMaxCheckLength);
                    if (!check.Equals('\n'))
                    {
                        nextgroup += '\n';
                    }
                    updateMaxCheckLength += (initLength + checkWriteLength);
                }
            }
            else// 객체가 넘어설 경우. 만 컨트롤.
            {
                int curcheckNextLine = nextgroup.Length- ignoreColorText;//우리가 욱여넣은 컬러가 걸리네 진짜.

                if (IsInsertNextLine(check, curcheckNextLine, updateMaxCheckLength))
                {
                    checkWriteLength = PlusLength(curcheckNextLine, updateMaxCheckLength);
                    if (!check.Equals('\n'))
                    {
                        nextgroup += '\n';
                    }
                    updateMaxCheckLength += (initLength + checkWriteLength);
                }
                else if(curcheckNextLine >= updateMaxCheckLength)
                {
                    checkWriteLength = PlusLength(curcheckNextLine, updateMaxCheckLength);
                    nextgroup += '\n';
                    updateMaxCheckLength += (initLength + checkWriteLength);
                }
            }

        }

        return nextgroup;
    }

    #endregion
}

/*
 * Compiles the text of one macro into a byte array of stack-machine code. SetFileBuffer stores the
 * source, Program parses the header and the statements, and each statement or expression writes
 * opcodes into ProgramCode at TokenIndex. Lex is a character-driven state machine with one
 * character of pushback (KGetChar/KUnGetChar) and one token of pushback (UnLex). Recursive-descent
 * methods (LCond, Expr, Term, Cond, Factor) emit expressions in postfix order, so operand code
 * always comes before its operator, and IF/WHILE jump targets are left as zeros and patched later
 * through the PushAdd/PopAdd address stack. Every parsing method returns 0 on success, or the
 * source line from GetErrorLine after setting ErrorMessage, and callers stop at the first nonzero
 * value; the expected call order is constructor (or InitCompiler), then SetFileBuffer, then
 * Program.
 */
using System;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;

namespace ValreVex.RemoteControls.Gsc.Macros
{
    [OptionText()]
    public class Compiler
    {
        /// <summary>
        /// Output buffer, 5121 bytes as allocated by the constructor. Nothing compares TokenIndex
        /// with its length, so code that runs past the end makes an array write throw
        /// IndexOutOfRangeException. After a successful Program call the compiled code is
        /// ProgramCode[0] through ProgramCode[TokenIndex - 1], and its last byte is the closing 0.
        /// </summary>
        public byte[] ProgramCode;
        /// <summary>
        /// Position of the next byte to write. It doubles as the absolute address recorded for jump
        /// patches, because JMP and JZERO targets are offsets into ProgramCode.
        /// </summary>
        private int _TokenIndex;
        /// <summary>
        /// Message for the most recent failure, or "OK" after Program succeeds. Error paths set it
        /// right after GetErrorLine supplies the line number that the method returns.
        /// </summary>
        private string _ErrorMessage;
        /// <summary>
        /// Set by Program from the quoted name after the MACRO keyword. An empty name is rejected
        /// and leaves this unchanged.
        /// </summary>
        private string _ProgramName;
        /// <summary>
        /// Copy of m_token saved by UnLex, so that a pushed-back token comes back with its text as
        /// well as its code.
        /// </summary>
        private string _TokenBuffer;

        /// <summary>
        /// Text of the token Lex produced last: an identifier or keyword in lower case, the digits
        /// and points of a number, the contents of a string without its quotes, or the punctuation
        /// character. Factor, Statement and Program read it right after Lex returns NUM, KID or
        /// KSTRING, because the next fresh Lex call clears it.
        /// </summary>
        private string m_token;

        /// <summary>
        /// Source text stored by SetFileBuffer. Every position into it is 1-based, which is why
        /// reads use Substring(index - 1, 1) or Strings.Mid.
        /// </summary>
        private string m_fileBuffer;
        /// <summary>
        /// State of the Lex state machine. Every fresh Lex call starts it at 0, and the meaning of
        /// each value is given by the matching case in Lex.
        /// </summary>
        private int m_lexState;
        /// <summary>
        /// 1-based index of the next character KGetChar reads. InitCompiler sets it to 1, and
        /// KGetChar is the only method that advances it.
        /// </summary>
        private int m_characterIndex;
        /// <summary>
        /// Source line counter starting at 1. Lex adds one for each line feed it consumes, either
        /// after a carriage return (state 7) or at the end of a comment (state 10).
        /// </summary>
        private int m_lineNumber;
        /// <summary>
        /// m_lexBuffer holds the token code that UnLex pushed back, and m_tokenInBuffer is 1 while
        /// that token is waiting. Lex returns the waiting token before it reads any more
        /// characters.
        /// </summary>
        private int m_lexBuffer;
        private int m_tokenInBuffer;

        /// <summary>
        /// Variable names indexed by slot number; the slot index is the operand byte of PUSH and
        /// STORE. Both search loops cover indexes 0 to 31 only, so at most 32 names can be
        /// registered and the 33rd element is never visited.
        /// </summary>
        private string[] m_idAddress = new string[33];
        /// <summary>
        /// Stack of ProgramCode offsets that are waiting to be patched or jumped to, used by IF,
        /// ELSE and WHILE. m_stackIndex is the number of entries, so the top entry is
        /// m_addStack[m_stackIndex - 1].
        /// </summary>
        private int[] m_addStack = new int[32];
        private int m_stackIndex;
        /// <summary>
        /// m_characterInBuffer is 1 while KUnGetChar is holding one character in m_kGetCharBuffer.
        /// The next KGetChar returns that character instead of advancing m_characterIndex.
        /// </summary>
        private int m_characterInBuffer;
        private string m_kGetCharBuffer;
        /// <summary>
        /// Text of the current source line as rebuilt by GetLine: an apostrophe, the characters
        /// collected from the read position, then CR LF.
        /// </summary>
        private string m_tLine;
        /// <summary>
        /// True only when the most recent character-scanned token was a line break. GetErrorLine
        /// uses it, because by the time KCRLF is returned the line feed has normally been counted
        /// already.
        /// </summary>
        private bool m_lastLexCrLf;

        #region ENUM/constants

        /// <summary>
        /// Token codes returned by Lex; 0 is not among them and stands for end of input. These
        /// values have to stay distinct from each other, because the parser tells tokens apart only
        /// by these numbers.
        /// </summary>
        private const int KEND = 1;
        private const int K1END = 2;
        private const int KGOTO = 3;
        private const int KIF = 4;
        private const int KTHEN = 5;
        private const int KWHILE = 6;
        private const int KELSE = 7;
        private const int KFOR = 8;
        private const int KCOMMAND = 9;
        private const int KMACRO = 10;
        private const int KCAPTURE = 11;
        private const int KDELAY = 12;
        private const int KPRINT = 13;
        private const int KALARM = 14;
        private const int KBEEP = 15;
        private const int KGAVAR = 16;
        private const int KGBVAR = 17;
        private const int KSTATUS = 18;
        private const int KPROGRAM = 19;
        private const int KMETER = 20;
        private const int L1METER = 21;
        private const int L2METER = 22;
        private const int U1METER = 23;
        private const int U2METER = 24;
        /// <summary>
        /// LBRAK and RBRAK come from '[' and ']', and KBEGIN and KEND from '{' and '}'. Lex returns
        /// them, but no statement or factor starts with them, so they only cause errors or are
        /// skipped where Statement has no case for them.
        /// </summary>
        private const int LBRAK = 25;
        private const int RBRAK = 26;
        private const int KNOT = 27;
        private const int KGT = 28;
        private const int KLT = 29;
        /// <summary>
        /// A single '=' gives KASIGN. Statement uses it for assignment and Expr uses it as the
        /// equality comparison. '==' gives KEQ, and both '!=' and '&lt;&gt;' give KNE.
        /// </summary>
        private const int KASIGN = 30;
        private const int KEQ = 31;
        private const int KNE = 32;
        private const int KPLUS = 33;
        private const int KMINUS = 34;
        private const int KTIMES = 35;
        private const int KDIVIDE = 36;
        private const int KMOD = 37;
        private const int LPAREN = 38;
        private const int RPAREN = 39;
        private const int COMMA = 40;
        private const int SEMI = 41;
        private const int NUM = 42;
        private const int KBEGIN = 43;
        private const int KSTRING = 44;
        private const int KID = 45;
        private const int KMACEND = 46;
        private const int KWEND = 47;
        private const int KCRLF = 48;
        private const int KCOLON = 49;
        private const int KME = 50;
        private const int MUTMET = 51;
        private const int UNMUTMET = 52;
        private const int MUTSTAT = 53;
        private const int UNMUTSTAT = 54;
        private const int KMETOFF = 55;
        private const int KMETON = 56;
        private const int KIFEND = 57;
        /// <summary>
        /// Lex returns these for an integer written exactly as 1 to 16 and followed directly by a
        /// or b. They must stay consecutive in this order, because Factor tests the range K1A..K16B
        /// and compiles the constant locToken - K1A. For example, "3b" gives K3B (63), which
        /// compiles as 63 - 58 = 5; in general nA gives 2(n-1) and nB gives 2(n-1)+1.
        /// </summary>
        private const int K1A = 58;
        private const int K1B = 59;
        private const int K2A = 60;
        private const int K2B = 61;
        private const int K3A = 62;
        private const int K3B = 63;
        private const int K4A = 64;
        private const int K4B = 65;
        private const int K5A = 66;
        private const int K5B = 67;
        private const int K6A = 68;
        private const int K6B = 69;
        private const int K7A = 70;
        private const int K7B = 71;
        private const int K8A = 72;
        private const int K8B = 73;
        private const int K9A = 74;
        private const int K9B = 75;
        private const int K10A = 76;
        private const int K10B = 77;
        private const int K11A = 78;
        private const int K11B = 79;
        private const int K12A = 80;
        private const int K12B = 81;
        private const int K13A = 82;
        private const int K13B = 83;
        private const int K14A = 84;
        private const int K14B = 85;
        private const int K15A = 86;
        private const int K15B = 87;
        private const int K16A = 88;
        private const int K16B = 89;
        private const int METERNC = 90;
        private const int HIGH = 91;
        private const int LOW = 92;
        private const int KON = 93;
        private const int KOFF = 94;
        private const int KMETERAD = 95;
        private const int KCALIB = 96;
        private const int KGLOBAL = 97;
        private const int KEXIT = 98;
        private const int KMUTESTATEMETER = 99;
        private const int KMUTESTATESTATUS = 100;
        private const int KREMLOC = 101;
        private const int KSECOND = 102;
        private const int KMINUTE = 103;
        private const int KHOUR = 104;
        private const int KDAY = 105;
        private const int KDOW = 106;
        private const int KMONTH = 107;
        private const int KYEAR = 108;
        private const int KWARN = 109;
        private const int KAND = 110;
        private const int KOR = 111;
        private const int KKILL = 112;
        private const int KLOG = 113;
        private const int KSQR = 114;
        private const int KPOW = 115;
        private const int KEXP = 116;
        private const int KLOGE = 117;
        private const int KSIN = 118;
        private const int KCOS = 119;
        private const int KTAN = 120;
        private const int KMETERF = 121;

        // Op codes
        private const int ENDOP = 0;
        /// <summary>
        /// MULCM is emitted by the MACRO, COMMAND and CAPTURE statements, and each of them leaves
        /// three values in the code ahead of it.
        /// </summary>
        private const int MULCM = 16;
        private const int DELAYOP = 17;
        private const int GTOP = 32;
        private const int LTOP = 33;
        private const int NEOP = 34;
        private const int EQOP = 35;
        /// <summary>
        /// JMP and JZERO are each followed by a two-byte absolute target, high byte first.
        /// Statement first writes zeros there and patches them once the target offset is known.
        /// </summary>
        private const int JMP = 46;
        private const int JZERO = 47;
        private const int STORE = 48;
        /// <summary>
        /// PUSH and STORE are followed by one slot byte, and PUSHI by a four-byte float written by
        /// ProgramFloat. The other push and store opcodes listed here carry no inline operand and
        /// work on the values produced by code emitted before them.
        /// </summary>
        private const int PUSH = 49;
        private const int PUSHI = 50;
        private const int ADD = 51;
        private const int MSUB = 52;
        private const int MUL = 53;
        private const int DIV = 54;
        private const int MODOP = 55;
        private const int PUSHST = 56;
        private const int PUSHMET = 57;
        private const int PUSHML1 = 58;
        private const int PUSHML2 = 59;
        private const int PUSHMU1 = 60;
        private const int PUSHMU2 = 61;
        private const int L1METASIGN = 62;
        private const int L2METASIGN = 63;
        private const int U1METASIGN = 64;
        private const int U2METASIGN = 65;
        private const int METASIGN = 66;
        private const int METOFF = 67;
        private const int METON = 68;
        private const int MUTESTATUS = 69;
        private const int UNMUTESTAT = 70;
        private const int MUTEMETER = 71;
        private const int UNMUTEMET = 72;
        /// <summary>
        /// ALARM, WARN and KLOGOP are followed inline by the message characters, one byte each, and
        /// a terminating 0 byte.
        /// </summary>
        private const int ALARM = 73;
        private const int PUSHCOM = 74;
        private const int PUSHMETI = 75;
        private const int PUSHGB = 76;
        private const int STOREGB = 77;
        private const int PUSHCAL = 78;
        private const int STORECAL = 79;
        private const int PUSHYEAR = 80;
        private const int PUSHMONTH = 81;
        private const int PUSHWEEKD = 82;
        private const int PUSHDAY = 83;
        private const int PUSHHOUR = 84;
        private const int PUSHMIN = 85;
        private const int PUSHSEC = 86;
        private const int PUSHMUTEST = 87;
        private const int PUSHMUTEMET = 88;
        private const int PUSHREMLOC = 89;
        private const int WARN = 90;
        private const int LAND = 91;
        private const int LOR = 92;
        private const int KKILLOP = 93;
        private const int KLOGOP = 94;
        private const int PUSHSQR = 95;
        private const int PUSHPOW = 96;
        private const int PUSHEXP = 97;
        private const int PUSHLOGE = 98;
        private const int PUSHSIN = 99;
        private const int PUSHCOS = 100;
        private const int PUSHTAN = 101;
        private const int DELAYAFTERCOM = 4;
        /// <summary>
        /// Emitted after the code of a factor that was written with a leading '!'.
        /// </summary>
        private const int DONOT = 102;
        private const int PUSHMETF = 103;
        private const int STOREMETF = 104;
        #endregion

        /// <summary>
        /// Public so that a caller can read how many bytes were produced after Program. All
        /// emitting code writes through this property, so it always points at the first unused
        /// byte.
        /// </summary>
        public int TokenIndex
        {
            get { return _TokenIndex; }
            set { _TokenIndex = value; }
        }

        public string ErrorMessage
        {
            get { return _ErrorMessage; }
            set { _ErrorMessage = value; }
        }

        public string ProgramName
        {
            get { return _ProgramName; }
            set { _ProgramName = value; }
        }

        public string TokenBuffer
        {
            get { return _TokenBuffer; }
            set { _TokenBuffer = value; }
        }

        /// <summary>
        /// Writes a 4-byte float at TokenIndex in the order bytes[3], bytes[2], bytes[1], bytes[0].
        /// BitConverter returns the bytes in the host's order, so on a little-endian machine the
        /// most significant byte comes first: 1.0f, held as 00 00 80 3F, is written as 3F 80 00 00.
        /// Every caller writes the PUSHI opcode (50) first, so the float is its operand.
        /// </summary>
        private void ProgramFloat(float value)
        {
            byte[] bytes = BitConverter.GetBytes(value);
            int i = 3;
            
            // Store as big endian format
            do
            {
                ProgramCode[TokenIndex] = bytes[i];
                TokenIndex++;
                i += -1;
            } while (i >= 0);
        }

        /// <summary>
        /// Parses one or more factors joined by *, / or %, working left to right, and emits each
        /// operator after the code of its right operand. For "a * b / c" the order is code(a),
        /// code(b), MUL, code(c), DIV, which means (a*b)/c. Term calls this for each operand of +
        /// and -, which gives these three operators higher precedence. Returns 0, or the error line
        /// from Factor.
        /// </summary>
        private int Cond()
        {
            int returnStatus;

            int status = Factor();
            if (status != 0)
            {
                returnStatus = status;
            }
            else
            {
                // One token of lookahead: the token that ends the chain is handed back by UnLex
                // below, so the caller sees it.
                int lexValue = Lex();
                while (lexValue == KTIMES | lexValue == KDIVIDE | lexValue == KMOD)
                {
                    switch (lexValue)
                    {
                        case KTIMES:
                            status = Factor();
                            if (status != 0)
                            {
                                returnStatus = status;
                                return returnStatus;
                            }
                            // 53 is MUL; 54 and 55 below are DIV and MODOP. Writing the operator
                            // after both operands keeps the output in postfix order.
                            ProgramCode[TokenIndex] = 53;
                            TokenIndex++;
                            break;
                        
                        case KDIVIDE:
                            status = Factor();
                            if (status != 0)
                            {
                                returnStatus = status;
                                return returnStatus;
                            }
                            ProgramCode[TokenIndex] = 54;
                            TokenIndex++;
                            break;
                        
                        case KMOD:
                            status = Factor();
                            if (status != 0)
                            {
                                returnStatus = status;
                                return returnStatus;
                            }
                            ProgramCode[TokenIndex] = 55;
                            TokenIndex++;
                            break;
                    }
                    lexValue = Lex();
                }
                // Returns the token that is not *, / or % to the enclosing method. It may be +, a
                // comparison, ')', a comma, a line break, or 0 at end of input.
                UnLex(lexValue);
                returnStatus = 0;
            }
            return returnStatus;
        }

        /// <summary>
        /// Lowest-precedence level, used only by IF and WHILE conditions: comparisons from Expr
        /// joined by AND or OR, left to right. The two have equal precedence, so "a &gt; 1 OR b
        /// &gt; 1 AND c" compiles as ((a&gt;1) OR (b&gt;1)) AND c. LAND (91) or LOR (92) is emitted
        /// after each right operand.
        /// </summary>
        private int LCond()
        {
            int returnStatus;

            int status = Expr();
            if (status != 0)
            {
                returnStatus = status;
            }
            else
            {
                int lexValue = Lex();
                while (lexValue == KAND | lexValue == KOR)
                {
                    switch (lexValue)
                    {
                        case KAND:
                            status = Expr();
                            if (status != 0)
                            {
                                returnStatus = status;
                                return returnStatus;
                            }
                            // 91 is LAND and 92 below is LOR. Both operands are already in the
                            // code when the operator byte is written.
                            ProgramCode[TokenIndex] = 91;
                            TokenIndex++;
                            break;
                        
                        case KOR:
                            status = Expr();
                            if (status != 0)
                            {
                                returnStatus = status;
                                return returnStatus;
                            }
                            ProgramCode[TokenIndex] = 92;
                            TokenIndex++;
                            break;
                    }
                    lexValue = Lex();
                }
                UnLex(lexValue);
                returnStatus = 0;
            }
            return returnStatus;
        }

        /// <summary>
        /// Parses terms joined by &gt;, &lt;, = and &lt;&gt; or !=, left to right, and emits GTOP
        /// (32), LTOP (33), EQOP (35) or NEOP (34) after the right operand. Here a single '=' means
        /// equality, so "a = b + 1" inside an expression compiles to code(a), code(b), PUSHI 1,
        /// ADD, EQOP. Statement uses Expr for every argument and right-hand side, so AND and OR are
        /// accepted only at the top of an IF or WHILE condition.
        /// </summary>
        private int Expr()
        {
            int returnStatus;

            // Term returns its status as a boxed int, hence the conversion back to int.
            object statusObj = Term();
            int status = Conversions.ToInteger(statusObj);
            if (status != 0)
            {
                returnStatus = status;
            }
            else
            {
                int lexValue = Lex();
                // '!=' and '<>' both arrive as KNE, and a single '=' arrives as KASIGN.
                while (lexValue == KGT | lexValue == KLT | lexValue == KASIGN | lexValue == KNE)
                {
                    switch (lexValue)
                    {
                        case KGT:
                            statusObj = Term();
                            status = Conversions.ToInteger(statusObj);
                            if (status != 0)
                            {
                                returnStatus = status;
                                return returnStatus;
                            }
                            // 32 is GTOP; the cases below write 33 for LTOP, 35 for EQOP and 34
                            // for NEOP.
                            ProgramCode[TokenIndex] = 32;
                            TokenIndex++;
                            break;
                        
                        case KLT:
                            statusObj = Term();
                            status = Conversions.ToInteger(statusObj);
                            if (status != 0)
                            {
                                returnStatus = status;
                                return returnStatus;
                            }
                            ProgramCode[TokenIndex] = 33;
                            TokenIndex++;
                            break;
                        
                        case KASIGN:
                            statusObj = Term();
                            status = Conversions.ToInteger(statusObj);
                            if (status != 0)
                            {
                                returnStatus = status;
                                return returnStatus;
                            }
                            ProgramCode[TokenIndex] = 35;
                            TokenIndex++;
                            break;
                        
                        case KNE:
                            statusObj = Term();
                            status = Conversions.ToInteger(statusObj);
                            if (status != 0)
                            {
                                returnStatus = status;
                                return returnStatus;
                            }
                            ProgramCode[TokenIndex] = 34;
                            TokenIndex++;
                            break;
                    }
                    lexValue = Lex();
                }
                // The token that is not a comparison goes back to the caller, which is LCond, a
                // parenthesised Factor, or a Statement expecting a comma, ')' or end of line.
                UnLex(lexValue);
                returnStatus = 0;
            }
            return returnStatus;
        }

        /// <summary>
        /// Compiles a single operand: a variable, a number, a constant keyword, a parenthesised
        /// comparison, or a built-in read such as METER(x). For the built-in reads the argument's
        /// code comes first and the opcode follows it. DONOT is added at the end when the operand
        /// had a leading '!'. Only one '!' is taken, so "!!a" fails with "Missing or invalid term".
        /// Returns 0, or an error line with ErrorMessage set; bytes already written before an error
        /// stay in ProgramCode.
        /// </summary>
        private int Factor()
        {
            int returnStatus;
            bool boolNOT;
            int statusTerm;
            int locToken = Lex();

            // The '!' comes from Lex state 3 when it is not followed by '='. It is remembered here
            // and applied only after the operand's code has been written.
            if (locToken == KNOT)
            {
                boolNOT = true;
                locToken = Lex();
            }
            else
            {
                boolNOT = false;
            }

            // Variable read: PUSH (49), then the slot byte. RetIdAddress only finds names that an
            // assignment statement has already registered through GetIdAddress, so a name met
            // first in an expression is an error even if the text assigns it later.
            if (locToken == KID)
            {
                ProgramCode[TokenIndex] = 49;
                TokenIndex++;
                locToken = RetIdAddress(m_token);
                if (locToken < 32)
                {
                    ProgramCode[TokenIndex] = (byte)locToken;
                }
                else
                {
                    // Every error path follows this pattern: take the line from GetErrorLine, set
                    // ErrorMessage, then return at once without writing more code.
                    returnStatus = Conversions.ToInteger(GetErrorLine());
                    ErrorMessage = "Unknown term or unassigned variable";
                    return returnStatus;
                }
                TokenIndex++;
            }
            else if (locToken == KYEAR)
            {
                // The date and time keywords and REMLOC take no argument and compile to a single
                // push opcode: 80 to 86 for the date and time parts, 89 for REMLOC.
                ProgramCode[TokenIndex] = 80;
                TokenIndex++;
            }
            else if (locToken == KMONTH)
            {
                ProgramCode[TokenIndex] = 81;
                TokenIndex++;
            }
            else if (locToken == KDOW)
            {
                ProgramCode[TokenIndex] = 82;
                TokenIndex++;
            }
            else if (locToken == KDAY)
            {
                ProgramCode[TokenIndex] = 83;
                TokenIndex++;
            }
            else if (locToken == KHOUR)
            {
                ProgramCode[TokenIndex] = 84;
                TokenIndex++;
            }
            else if (locToken == KMINUTE)
            {
                ProgramCode[TokenIndex] = 85;
                TokenIndex++;
            }
            else if (locToken == KSECOND)
            {
                ProgramCode[TokenIndex] = 86;
                TokenIndex++;
            }
            else if (locToken == KREMLOC)
            {
                ProgramCode[TokenIndex] = 89;
                TokenIndex++;
            }
            else if (locToken == KMUTESTATESTATUS)
            {
                // The function-style reads all have the same shape: '(' , an Expr for the
                // argument, ')' , and only then the opcode, so the argument's code comes before
                // it. For example, STATUS(2) compiles to PUSHI, the four bytes of 2.0f, and then
                // 56.
                locToken = Lex();
                if (locToken == LPAREN)
                {
                    statusTerm = Expr();
                    if (statusTerm != 0)
                    {
                        returnStatus = statusTerm;
                        return returnStatus;
                    }
                    locToken = Lex();
                    if (locToken == RPAREN)
                    {
                        ProgramCode[TokenIndex] = 87;
                        TokenIndex++;
                    }
                    else
                    {
                        returnStatus = Conversions.ToInteger(GetErrorLine());
                        ErrorMessage = "Missing ')' at end of MUTESTATESTATUS";
                        return returnStatus;
                    }
                }
                else
                {
                    returnStatus = Conversions.ToInteger(GetErrorLine());
                    ErrorMessage = "Missing '(' after MUTESTATESTATUS";
                    return returnStatus;
                }
            }
            else if (locToken == KMUTESTATEMETER)
            {
                // MUTESTATEMETER(x) works like MUTESTATESTATUS but emits 88, which is PUSHMUTEMET.
                locToken = Lex();
                if (locToken == LPAREN)
                {
                    statusTerm = Expr();
                    if (statusTerm != 0)
                    {
                        returnStatus = statusTerm;
                        return returnStatus;
                    }
                    locToken = Lex();
                    if (locToken == RPAREN)
                    {
                        ProgramCode[TokenIndex] = 88;
                        TokenIndex++;
                    }
                    else
                    {
                        returnStatus = Conversions.ToInteger(GetErrorLine());
                        ErrorMessage = "Missing ')' at end of MUTESTATEMETER";
                        return returnStatus;
                    }
                }
                else
                {
                    returnStatus = Conversions.ToInteger(GetErrorLine());
                    ErrorMessage = "Missing '(' after MUTESTATEMETER";
                    return returnStatus;
                }
            }
            else if (locToken == KMETER)
            {
                // METER(x) emits PUSHMET (57). The statement form METER has no case in Statement;
                // indexed stores use METERAD, METERF and the limit names.
                locToken = Lex();
                if (locToken == LPAREN)
                {
                    statusTerm = Expr();
                    if (statusTerm != 0)
                    {
                        returnStatus = statusTerm;
                        return returnStatus;
                    }
                    locToken = Lex();
                    if (locToken == RPAREN)
                    {
                        ProgramCode[TokenIndex] = 57;
                        TokenIndex++;
                    }
                    else
                    {
                        returnStatus = Conversions.ToInteger(GetErrorLine());
                        ErrorMessage = "Missing ')' at end of METER";
                        return returnStatus;
                    }
                }
                else
                {
                    returnStatus = Conversions.ToInteger(GetErrorLine());
                    ErrorMessage = "Missing '(' after METER";
                    return returnStatus;
                }
            }
            else if (locToken == KCOMMAND)
            {
                // Inside an expression COMMAND(x) is a read that emits PUSHCOM (74). At the start
                // of a statement the same keyword is the three-argument COMMAND statement instead.
                locToken = Lex();
                if (locToken == LPAREN)
                {
                    statusTerm = Expr();
                    if (statusTerm != 0)
                    {
                        returnStatus = statusTerm;
                        return returnStatus;
                    }
                    locToken = Lex();
                    if (locToken == RPAREN)
                    {
                        ProgramCode[TokenIndex] = 74;
                        TokenIndex++;
                    }
                    else
                    {
                        returnStatus = Conversions.ToInteger(GetErrorLine());
                        ErrorMessage = "Missing ')' at end of COMMAND";
                        return returnStatus;
                    }
                }
                else
                {
                    returnStatus = Conversions.ToInteger(GetErrorLine());
                    ErrorMessage = "Missing '(' after COMMAND";
                    return returnStatus;
                }
            }
            else if (locToken == L1METER)
            {
                // L1METER, L2METER, U1METER and U2METER reads emit 58, 59, 60 and 61 in that
                // order. Statement has matching stores that emit 62 to 65.
                locToken = Lex();
                if (locToken == LPAREN)
                {
                    statusTerm = Expr();
                    if (statusTerm != 0)
                    {
                        returnStatus = statusTerm;
                        return returnStatus;
                    }
                    locToken = Lex();
                    if (locToken == RPAREN)
                    {
                        ProgramCode[TokenIndex] = 58;
                        TokenIndex++;
                    }
                    else
                    {
                        returnStatus = Conversions.ToInteger(GetErrorLine());
                        ErrorMessage = "Missing ')' at end of L1METER";
                        return returnStatus;
                    }
                }
                else
                {
                    returnStatus = Conversions.ToInteger(GetErrorLine());
                    ErrorMessage = "Missing '(' after L1METER";
                    return returnStatus;
                }
            }
            else if (locToken == L2METER)
            {
                locToken = Lex();
                if (locToken == LPAREN)
                {
                    statusTerm = Expr();
                    if (statusTerm != 0)
                    {
                        returnStatus = statusTerm;
                        return returnStatus;
                    }
                    locToken = Lex();
                    if (locToken == RPAREN)
                    {
                        ProgramCode[TokenIndex] = 59;
                        TokenIndex++;
                    }
                    else
                    {
                        returnStatus = Conversions.ToInteger(GetErrorLine());
                        ErrorMessage = "Missing ')' at end of L2METER";
                        return returnStatus;
                    }
                }
                else
                {
                    returnStatus = Conversions.ToInteger(GetErrorLine());
                    ErrorMessage = "Missing '(' after L2METER";
                    return returnStatus;
                }
            }
            else if (locToken == U1METER)
            {
                locToken = Lex();
                if (locToken == LPAREN)
                {
                    statusTerm = Expr();
                    if (statusTerm != 0)
                    {
                        returnStatus = statusTerm;
                        return returnStatus;
                    }
                    locToken = Lex();
                    if (locToken == RPAREN)
                    {
                        ProgramCode[TokenIndex] = 60;
                        TokenIndex++;
                    }
                    else
                    {
                        returnStatus = Conversions.ToInteger(GetErrorLine());
                        ErrorMessage = "Missing ')' at end of U1METER";
                        return returnStatus;
                    }
                }
                else
                {
                    returnStatus = Conversions.ToInteger(GetErrorLine());
                    ErrorMessage = "Missing '(' after U1METER";
                    return returnStatus;
                }
            }
            else if (locToken == U2METER)
            {
                locToken = Lex();
                if (locToken == LPAREN)
                {
                    statusTerm = Expr();
                    if (statusTerm != 0)
                    {
                        returnStatus = statusTerm;
                        return returnStatus;
                    }
                    locToken = Lex();
                    if (locToken == RPAREN)
                    {
                        ProgramCode[TokenIndex] = 61;
                        TokenIndex++;
                    }
                    else
                    {
                        returnStatus = Conversions.ToInteger(GetErrorLine());
                        ErrorMessage = "Missing ')' at end of U2METER";
                        return returnStatus;
                    }
                }
                else
                {
                    returnStatus = Conversions.ToInteger(GetErrorLine());
                    ErrorMessage = "Missing '(' after U2METER";
                    return returnStatus;
                }
            }
            else if (locToken == KSTATUS)
            {
                locToken = Lex();
                if (locToken == LPAREN)
                {
                    statusTerm = Expr();
                    if (statusTerm != 0)
                    {
                        returnStatus = statusTerm;
                        return returnStatus;
                    }
                    locToken = Lex();
                    if (locToken == RPAREN)
                    {
                        ProgramCode[TokenIndex] = 56;
                        TokenIndex++;
                    }
                    else
                    {
                        returnStatus = Conversions.ToInteger(GetErrorLine());
                        ErrorMessage = "Missing ')' at end of STATUS";
                        return returnStatus;
                    }
                }
                else
                {
                    returnStatus = Conversions.ToInteger(GetErrorLine());
                    ErrorMessage = "Missing '(' after STATUS";
                    return returnStatus;
                }
            }
            else if (locToken == KMETERAD)
            {
                // METERAD(x) read emits PUSHMETI (75). The store form in Statement emits METASIGN
                // (66).
                locToken = Lex();
                if (locToken == LPAREN)
                {
                    statusTerm = Expr();
                    if (statusTerm != 0)
                    {
                        returnStatus = statusTerm;
                        return returnStatus;
                    }
                    locToken = Lex();
                    if (locToken == RPAREN)
                    {
                        ProgramCode[TokenIndex] = 75;
                        TokenIndex++;
                    }
                    else
                    {
                        returnStatus = Conversions.ToInteger(GetErrorLine());
                        ErrorMessage = "Missing ')' at end of METERAD";
                        return returnStatus;
                    }
                }
                else
                {
                    returnStatus = Conversions.ToInteger(GetErrorLine());
                    ErrorMessage = "Missing '(' after METERAD";
                    return returnStatus;
                }
            }
            else if (locToken == KMETERF)
            {
                // METERF(x) read emits PUSHMETF (103). The store form in Statement emits STOREMETF
                // (104).
                locToken = Lex();
                if (locToken == LPAREN)
                {
                    statusTerm = Expr();
                    if (statusTerm != 0)
                    {
                        returnStatus = statusTerm;
                        return returnStatus;
                    }
                    locToken = Lex();
                    if (locToken == RPAREN)
                    {
                        ProgramCode[TokenIndex] = 103;
                        TokenIndex++;
                    }
                    else
                    {
                        returnStatus = Conversions.ToInteger(GetErrorLine());
                        ErrorMessage = "Missing ')' at end of METERF";
                        return returnStatus;
                    }
                }
                else
                {
                    returnStatus = Conversions.ToInteger(GetErrorLine());
                    ErrorMessage = "Missing '(' after METERF";
                    return returnStatus;
                }
            }
            else if (locToken == KGLOBAL)
            {
                // The keyword g followed by (index) reads a global value with PUSHGB (76). The
                // same form on the left of '=' in Statement stores with STOREGB (77).
                locToken = Lex();
                if (locToken == LPAREN)
                {
                    statusTerm = Expr();
                    if (statusTerm != 0)
                    {
                        returnStatus = statusTerm;
                        return returnStatus;
                    }
                    locToken = Lex();
                    if (locToken == RPAREN)
                    {
                        ProgramCode[TokenIndex] = 76;
                        TokenIndex++;
                    }
                    else
                    {
                        returnStatus = Conversions.ToInteger(GetErrorLine());
                        ErrorMessage = "Missing ')' at end of G";
                        return returnStatus;
                    }
                }
                else
                {
                    returnStatus = Conversions.ToInteger(GetErrorLine());
                    ErrorMessage = "Missing '(' after G";
                    return returnStatus;
                }
            }
            else if (locToken == KCALIB)
            {
                // KCALIB is the token Lex gives for the keyword metercc, which is why the messages
                // name METERCC. The read emits PUSHCAL (78).
                locToken = Lex();
                if (locToken == LPAREN)
                {
                    statusTerm = Expr();
                    if (statusTerm != 0)
                    {
                        returnStatus = statusTerm;
                        return returnStatus;
                    }
                    locToken = Lex();
                    if (locToken == RPAREN)
                    {
                        ProgramCode[TokenIndex] = 78;
                        TokenIndex++;
                    }
                    else
                    {
                        returnStatus = Conversions.ToInteger(GetErrorLine());
                        ErrorMessage = "Missing ')' at end of METERCC";
                        return returnStatus;
                    }
                }
                else
                {
                    returnStatus = Conversions.ToInteger(GetErrorLine());
                    ErrorMessage = "Missing '(' after METERCC";
                    return returnStatus;
                }
            }
            else if (locToken == KMINUS)
            {
                // Unary minus applies only to a numeric literal and is folded at compile time:
                // "-2.5" becomes PUSHI followed by -2.5f. Any other operand after '-', such as a
                // variable or a parenthesis, gives the error below. Binary minus never reaches
                // here, because Term consumes it between operands.
                locToken = Lex();
                if (locToken == NUM)
                {
                    ProgramCode[TokenIndex] = 50;
                    TokenIndex++;
                    // Conversion.Val reads the leading numeric part of m_token, which for a NUM
                    // token holds the digits and points collected by Lex states 1 and 6.
                    ProgramFloat((float)(Conversion.Val(m_token) * -1.0));
                }
                else
                {
                    returnStatus = Conversions.ToInteger(GetErrorLine());
                    ErrorMessage = "Missing term after minus sign";
                    return returnStatus;
                }
            }
            else if (locToken == NUM)
            {
                // Every literal is emitted as PUSHI plus a four-byte float, so whole numbers above
                // 2^24 cannot all be represented exactly after the conversion to float.
                ProgramCode[TokenIndex] = 50;
                TokenIndex++;
                ProgramFloat((float)Conversion.Val(m_token));
            }
            else if (locToken == HIGH)
            {
                // HIGH and ON compile to the constant 1, and LOW and OFF below compile to 0,
                // exactly as if the digits had been written.
                ProgramCode[TokenIndex] = 50;
                TokenIndex++;
                ProgramFloat(1f);
            }
            else if (locToken == LOW)
            {
                ProgramCode[TokenIndex] = 50;
                TokenIndex++;
                ProgramFloat(0f);
            }
            else if (locToken == KON)
            {
                ProgramCode[TokenIndex] = 50;
                TokenIndex++;
                ProgramFloat(1f);
            }
            else if (locToken == KOFF)
            {
                ProgramCode[TokenIndex] = 50;
                TokenIndex++;
                ProgramFloat(0f);
            }
            else if (locToken == LPAREN)
            {
                // Parentheses only group: the inner Expr writes its code and no extra opcode is
                // added. Their contents are parsed at comparison level, so AND and OR cannot
                // appear inside them.
                statusTerm = Expr();
                if (statusTerm != 0)
                {
                    returnStatus = statusTerm;
                    return returnStatus;
                }
                int tempNextVal = Lex();
                if (tempNextVal != RPAREN)
                {
                    returnStatus = Conversions.ToInteger(GetErrorLine());
                    ErrorMessage = "Missing ')' at end of term";
                    return returnStatus;
                }
            }
            else if (locToken == KME)
            {
                // ME compiles to the fixed constant 255, pushed like any literal.
                ProgramCode[TokenIndex] = 50;
                TokenIndex++;
                ProgramFloat(255f);
            }
            else if (locToken >= K1A & locToken <= K16B)
            {
                // The value is the token's distance from K1A, as described at the token constants;
                // for example, "16b" gives K16B (89) and compiles as 31.
                ProgramCode[TokenIndex] = 50;
                TokenIndex++;
                ProgramFloat((float)(locToken - K1A));
            }
            else if (locToken == KSQR)
            {
                // SQR, EXP, LOGE, SIN and COS each take one argument and emit 95, 97, 98, 99 and
                // 100.
                locToken = Lex();
                if (locToken == LPAREN)
                {
                    statusTerm = Expr();
                    if (statusTerm != 0)
                    {
                        returnStatus = statusTerm;
                        return returnStatus;
                    }
                    locToken = Lex();
                    if (locToken == RPAREN)
                    {
                        ProgramCode[TokenIndex] = 95;
                        TokenIndex++;
                    }
                    else
                    {
                        returnStatus = Conversions.ToInteger(GetErrorLine());
                        ErrorMessage = "Missing ')' at end of SQR";
                        return returnStatus;
                    }
                }
                else
                {
                    returnStatus = Conversions.ToInteger(GetErrorLine());
                    ErrorMessage = "Missing '(' after SQR";
                    return returnStatus;
                }
            }
            else if (locToken == KPOW)
            {
                // POW takes two comma-separated arguments. The first argument's code is written
                // before the second's, then PUSHPOW (96) follows, so POW(2, 3) compiles to PUSHI
                // 2.0, PUSHI 3.0, 96.
                locToken = Lex();
                if (locToken == LPAREN)
                {
                    statusTerm = Expr();
                    if (statusTerm != 0)
                    {
                        returnStatus = statusTerm;
                        return returnStatus;
                    }
                    locToken = Lex();
                    if (locToken == COMMA)
                    {
                        statusTerm = Expr();
                        if (statusTerm != 0)
                        {
                            returnStatus = statusTerm;
                            return returnStatus;
                        }
                        locToken = Lex();
                        if (locToken == RPAREN)
                        {
                            ProgramCode[TokenIndex] = 96;
                            TokenIndex++;
                        }
                        else
                        {
                            returnStatus = Conversions.ToInteger(GetErrorLine());
                            ErrorMessage = "Missing ')' at end of POW";
                            return returnStatus;
                        }
                    }
                    else
                    {
                        returnStatus = Conversions.ToInteger(GetErrorLine());
                        ErrorMessage = "Missing term in POW function";
                        return returnStatus;
                    }
                }
                else
                {
                    returnStatus = Conversions.ToInteger(GetErrorLine());
                    ErrorMessage = "Missing '(' after POW";
                    return returnStatus;
                }
            }
            else if (locToken == KEXP)
            {
                locToken = Lex();
                if (locToken == LPAREN)
                {
                    statusTerm = Expr();
                    if (statusTerm != 0)
                    {
                        returnStatus = statusTerm;
                        return returnStatus;
                    }
                    locToken = Lex();
                    if (locToken == RPAREN)
                    {
                        ProgramCode[TokenIndex] = 97;
                        TokenIndex++;
                    }
                    else
                    {
                        returnStatus = Conversions.ToInteger(GetErrorLine());
                        ErrorMessage = "Missing ')' at end of EXP";
                        return returnStatus;
                    }
                }
                else
                {
                    returnStatus = Conversions.ToInteger(GetErrorLine());
                    ErrorMessage = "Missing '(' after EXP";
                    return returnStatus;
                }
            }
            else if (locToken == KLOGE)
            {
                locToken = Lex();
                if (locToken == LPAREN)
                {
                    statusTerm = Expr();
                    if (statusTerm != 0)
                    {
                        returnStatus = statusTerm;
                        return returnStatus;
                    }
                    locToken = Lex();
                    if (locToken == RPAREN)
                    {
                        ProgramCode[TokenIndex] = 98;
                        TokenIndex++;
                    }
                    else
                    {
                        returnStatus = Conversions.ToInteger(GetErrorLine());
                        ErrorMessage = "Missing ')' at end of LOGE";
                        return returnStatus;
                    }
                }
                else
                {
                    returnStatus = Conversions.ToInteger(GetErrorLine());
                    ErrorMessage = "Missing '(' after LOGE";
                    return returnStatus;
                }
            }
            else if (locToken == KSIN)
            {
                locToken = Lex();
                if (locToken == LPAREN)
                {
                    statusTerm = Expr();
                    if (statusTerm != 0)
                    {
                        returnStatus = statusTerm;
                        return returnStatus;
                    }
                    locToken = Lex();
                    if (locToken == RPAREN)
                    {
                        ProgramCode[TokenIndex] = 99;
                        TokenIndex++;
                    }
                    else
                    {
                        returnStatus = Conversions.ToInteger(GetErrorLine());
                        ErrorMessage = "Missing ')' at end of SIN";
                        return returnStatus;
                    }
                }
                else
                {
                    returnStatus = Conversions.ToInteger(GetErrorLine());
                    ErrorMessage = "Missing '(' after SIN";
                    return returnStatus;
                }
            }
            else if (locToken == KCOS)
            {
                locToken = Lex();
                if (locToken == LPAREN)
                {
                    statusTerm = Expr();
                    if (statusTerm != 0)
                    {
                        returnStatus = statusTerm;
                        return returnStatus;
                    }
                    locToken = Lex();
                    if (locToken == RPAREN)
                    {
                        ProgramCode[TokenIndex] = 100;
                        TokenIndex++;
                    }
                    else
                    {
                        returnStatus = Conversions.ToInteger(GetErrorLine());
                        ErrorMessage = "Missing ')' at end of COS";
                        return returnStatus;
                    }
                }
                else
                {
                    returnStatus = Conversions.ToInteger(GetErrorLine());
                    ErrorMessage = "Missing '(' after COS";
                    return returnStatus;
                }
            }
            else if (locToken == KTAN)
            {
                // TAN is still tokenised and its argument compiled. A well-formed TAN(x) always
                // ends with the message below; the ')' check only decides which of the two
                // messages is given.
                locToken = Lex();
                if (locToken == LPAREN)
                {
                    statusTerm = Expr();
                    if (statusTerm != 0)
                    {
                        returnStatus = statusTerm;
                        return returnStatus;
                    }
                    locToken = Lex();
                    if (locToken == RPAREN)
                    {
                        returnStatus = Conversions.ToInteger(GetErrorLine());
                        ErrorMessage = "The TAN command is no longer supported. Use SIN(x)/COS(x).";
                        return returnStatus;
                    }
                    else
                    {
                        returnStatus = Conversions.ToInteger(GetErrorLine());
                        ErrorMessage = "Missing ')' at end of TAN";
                        return returnStatus;
                    }
                }
                else
                {
                    returnStatus = Conversions.ToInteger(GetErrorLine());
                    ErrorMessage = "Missing '(' after TAN";
                    return returnStatus;
                }
            }
            else
            {
                // Any other token ends up here, including end of input, a line break, a comma, or
                // a second '!'.
                returnStatus = Conversions.ToInteger(GetErrorLine());
                ErrorMessage = "Missing or invalid term";
                return returnStatus;
            }

            // DONOT follows the whole operand, so "!(a > b)" yields code(a), code(b), GTOP, DONOT.
            if (boolNOT)
            {
                ProgramCode[TokenIndex] = 102;
                TokenIndex++;
            }
            returnStatus = 0;
            return returnStatus;
        }

        /// <summary>
        /// Returns the slot for a variable name, and allocates one on first use. The first loop
        /// looks for the name ignoring case. If the name is absent, the second loop takes the first
        /// empty entry. Operators.CompareString treats a null string as empty, so the entries of
        /// the freshly created array count as free. When all 32 slots are taken it returns KID
        /// (45), which the caller catches with its &gt;= 32 test.
        /// </summary>
        private int GetIdAddress(string id)
        {
            int returnStatus;

            int label1;
            for (label1 = 0; label1 < 32 && !(Operators.CompareString(m_idAddress[label1], id, true) == 0); label1++)
            {
            }

            // label1 reaches 32 only when no entry matched the name.
            if (label1 == 32)
            {
                for (label1 = 0; label1 < 32 && !(Operators.CompareString(m_idAddress[label1], "", true) == 0); label1++)
                {
                }

                if (label1 < 32)
                {
                    m_idAddress[label1] = id;
                }
                else
                {
                    // KID is used here only as a number of at least 32, marking a full table.
                    label1 = KID;
                }
            }
            returnStatus = label1;
            return returnStatus;
        }

        /// <summary>
        /// Rebuilds m_tLine from the current read position. It is made of an apostrophe, any
        /// pushed-back character, the characters taken while IsEndOfLine returns false, and a
        /// closing CR LF. A local index is used, so the scanner's position and pushback stay
        /// untouched. Statement calls this after the end-of-line or ':' token of each statement,
        /// and SetFileBuffer calls it once for the start of the text.
        /// </summary>
        private void GetLine()
        {
            int locIx = m_characterIndex;
            m_tLine = "'";
            if (m_characterInBuffer == 1)
            {
                m_tLine += m_kGetCharBuffer;
            }

            while (!IsEndOfLine(m_fileBuffer, locIx))
            {
                m_tLine += Microsoft.VisualBasic.Strings.Mid(m_fileBuffer, locIx, 1);
                locIx += 1;
            }

            m_tLine += "\r\n";
        }

        /// <summary>
        /// Takes a 1-based index. When the index is at or past the text's length it returns true,
        /// which ends GetLine's loop. Below that, it compares the single character at that position
        /// with a carriage return and with ':'.
        /// </summary>
        private static bool IsEndOfLine(string text, int index)
        {
            if (index < text.Length)
            {
                string v = text.Substring(index - 1, 1);
                return !(string.Compare(v, Constants.vbCr, true) == 0 || string.Compare(v, ":", true) == 0);
            }
            return true;
        }

        /// <summary>
        /// Resets the scanner state, the character and token pushback, the address stack, the write
        /// position and the line counter, so the same instance can compile another source.
        /// SetFileBuffer does not reset m_characterIndex, so a reused instance needs this call
        /// before Program. ProgramCode contents, ProgramName and m_idAddress are left as they are,
        /// so variable names from an earlier compile keep their slots and still resolve in
        /// RetIdAddress.
        /// </summary>
        public void InitCompiler()
        {
            m_lexState = 0;
            TokenIndex = 0;
            m_characterIndex = 1;
            m_characterInBuffer = 0;
            m_tokenInBuffer = 0;
            m_stackIndex = 0;
            m_lineNumber = 1;
        }

        /// <summary>
        /// Returns the next source character as a one-character string, or "" once m_characterIndex
        /// is past the end. A character pushed back by KUnGetChar is returned first and does not
        /// move the index. Lex treats the empty string as end of input.
        /// </summary>
        private string KGetChar()
        {
            string returnStatus;

            if (m_characterInBuffer == 1)
            {
                returnStatus = m_kGetCharBuffer;
                m_characterInBuffer = 0;
                return returnStatus;
            }

            // Strings.Len returns 0 for a null string, so before SetFileBuffer has stored any text
            // the first read already reports end of input.
            if (m_characterIndex > Strings.Len(m_fileBuffer))
            {
                returnStatus = "";
                return returnStatus;
            }

            returnStatus = m_fileBuffer.Substring(m_characterIndex - 1, 1);
            m_characterIndex = m_characterIndex + 1;
            return returnStatus;
        }

        /// <summary>
        /// One-character pushback. A second call before KGetChar would replace the first character,
        /// but Lex returns right after each pushback, so at most one character is ever held.
        /// </summary>
        private void KUnGetChar(string locString)
        {
            m_characterInBuffer = 1;
            m_kGetCharBuffer = locString;
        }

        private object GetErrorLine()
        {
            object returnStatus;
            if (m_lastLexCrLf)
            {
                returnStatus = m_lineNumber - 1;
            }
            else
            {
                returnStatus = m_lineNumber;
            }
            return returnStatus;
        }

        /// <summary>
        /// Returns the code of the next token, or 0 at end of input, and leaves the token's text in
        /// m_token. A token pushed back by UnLex is returned first. Otherwise it runs a character
        /// state machine starting at state 0: each state either appends the character and
        /// continues, or decides the token. The character that ended a token is pushed back with
        /// KUnGetChar, so the next call sees it. Spaces, tabs and any character with no branch in
        /// state 0 are skipped without comment.
        /// </summary>
        private int Lex()
        {
            int returnStatus;
            string idTest;

            // Return from token buffer
            if (m_tokenInBuffer != 0)
            {
                // Restoring the text matters because Factor and Statement read m_token for NUM,
                // KID and KSTRING tokens that went through a pushback.
                m_token = TokenBuffer;
                m_tokenInBuffer = 0;
                return m_lexBuffer;
            }

            m_lexState = 0;
            m_token = "";
            returnStatus = 0;

            while (true)
            {
                // Reset for every character, so it stays true only when state 7 returns KCRLF.
                m_lastLexCrLf = false;
                string locCharacter = KGetChar();

                // End of input ends the scan with code 0, and any partial token collected so far
                // is dropped. SetFileBuffer appends a space so that a word or number at the very
                // end is still ended by a character.
                if (string.Compare(locCharacter, "", true) == 0)
                {
                    returnStatus = 0;
                    break;
                }

                switch (m_lexState)
                {
                    case 0:
                        string c0 = locCharacter;
                        // A ' starts a comment that runs to the end of the line (states 9 and 10).
                        if (string.Compare(c0, "'", true) == 0)
                        {
                            m_lexState = 9;
                            continue;
                        }
                        else if (string.Compare(c0, Constants.vbCr, true) == 0)
                        {
                            // A carriage return starts a line break. State 7 takes in a following
                            // line feed and counts the line.
                            m_lexState = 7;
                            continue;
                        }
                        else if (string.Compare(c0, "\"", true) == 0)
                        {
                            // A double quote starts a string literal; the quotes themselves are
                            // not kept in m_token.
                            m_lexState = 5;
                            continue;
                        }
                        else if (string.Compare(c0, "0", true) >= 0 && string.Compare(c0, "9", true) <= 0)
                        {
                            // A digit or a leading '.' starts a number in state 1.
                            m_lexState = 1;
                            m_token += locCharacter;
                            continue;
                        }
                        else if (string.Compare(c0, ".", true) == 0)
                        {
                            m_lexState = 1;
                            m_token += locCharacter;
                            continue;
                        }
                        else if (string.Compare(c0, "A", true) >= 0 && string.Compare(c0, "Z", true) <= 0)
                        {
                            // Identifiers and keywords start with a letter and are collected in
                            // lower case, so keyword and variable matching does not depend on
                            // case.
                            m_lexState = 2;
                            m_token += Strings.LCase(locCharacter);
                            continue;
                        }
                        else if (string.Compare(c0, "a", true) >= 0 && string.Compare(c0, "z", true) <= 0)
                        {
                            m_lexState = 2;
                            m_token += locCharacter;
                            continue;
                        }
                        else if (string.Compare(c0, "{", true) == 0)
                        {
                            // Single-character tokens return at once without another state, and
                            // their text is the character itself.
                            m_token += locCharacter;
                            returnStatus = KBEGIN;
                            return returnStatus;
                        }
                        else if (string.Compare(c0, "}", true) == 0)
                        {
                            m_token += locCharacter;
                            returnStatus = KEND;
                            return returnStatus;
                        }
                        else if (string.Compare(c0, "[", true) == 0)
                        {
                            m_token += locCharacter;
                            returnStatus = LBRAK;
                            return returnStatus;
                        }
                        else if (string.Compare(c0, ":", true) == 0)
                        {
                            m_token += locCharacter;
                            returnStatus = KCOLON;
                            return returnStatus;
                        }
                        else if (string.Compare(c0, "]", true) == 0)
                        {
                            m_token += locCharacter;
                            returnStatus = RBRAK;
                            return returnStatus;
                        }
                        else if (string.Compare(c0, "!", true) == 0)
                        {
                            // '!', '<' and '=' need one more character to tell !/!=, </<> and =/==
                            // apart. '>' has no two-character form, so '>=' scans as '>' followed
                            // by '='.
                            m_lexState = 3;
                            m_token += locCharacter;
                            continue;
                        }
                        else if (string.Compare(c0, ">", true) == 0)
                        {
                            m_token += locCharacter;
                            returnStatus = KGT;
                            return returnStatus;
                        }
                        else if (string.Compare(c0, "<", true) == 0)
                        {
                            m_lexState = 8;
                            m_token += locCharacter;
                            continue;
                        }
                        else if (string.Compare(c0, "=", true) == 0)
                        {
                            m_lexState = 4;
                            m_token += locCharacter;
                            continue;
                        }
                        else if (string.Compare(c0, "+", true) == 0)
                        {
                            m_token += locCharacter;
                            returnStatus = KPLUS;
                            return returnStatus;
                        }
                        else if (string.Compare(c0, "-", true) == 0)
                        {
                            m_token += locCharacter;
                            returnStatus = KMINUS;
                            return returnStatus;
                        }
                        else if (string.Compare(c0, "*", true) == 0)
                        {
                            m_token += locCharacter;
                            returnStatus = KTIMES;
                            return returnStatus;
                        }
                        else if (string.Compare(c0, "/", true) == 0)
                        {
                            m_token += locCharacter;
                            returnStatus = KDIVIDE;
                            return returnStatus;
                        }
                        else if (string.Compare(c0, "%", true) == 0)
                        {
                            m_token += locCharacter;
                            returnStatus = KMOD;
                            return returnStatus;
                        }
                        else if (string.Compare(c0, "(", true) == 0)
                        {
                            m_token += locCharacter;
                            returnStatus = LPAREN;
                            return returnStatus;
                        }
                        else if (string.Compare(c0, ")", true) == 0)
                        {
                            m_token += locCharacter;
                            returnStatus = RPAREN;
                            return returnStatus;
                        }
                        else if (string.Compare(c0, ",", true) == 0)
                        {
                            m_token += locCharacter;
                            returnStatus = COMMA;
                            return returnStatus;
                        }
                        else if (string.Compare(c0, ";", true) == 0)
                        {
                            m_token += locCharacter;
                            returnStatus = SEMI;
                            return returnStatus;
                        }
                        // Whitespace and unrecognised characters fall through to here and are
                        // discarded.
                        continue;

                    // State 1, inside a number. An a or b directly after m_token equal to "1"
                    // through "16" turns the whole thing into one of the K1A..K16B tokens; the
                    // letter is consumed and m_token keeps the digits. The match is on the exact
                    // text, so "01a" does not match: it gives NUM for 01 and then an identifier
                    // starting with a.
                    case 1:
                        // Lower-casing lets "3A" and "3a" match alike. The lower-cased character
                        // is also what gets pushed back below, and identifiers are lower-cased
                        // anyway.
                        locCharacter = Strings.LCase(locCharacter);
                        string c1 = locCharacter;
                        if (string.Compare(c1, "a", true) == 0)
                        {
                            string v = m_token;
                            if (string.Compare(v, "1", true) == 0)
                            {
                                m_lexState = 0;
                                returnStatus = K1A;
                                return returnStatus;
                            }
                            else if (string.Compare(v, "2", true) == 0)
                            {
                                m_lexState = 0;
                                returnStatus = K2A;
                                return returnStatus;
                            }
                            else if (string.Compare(v, "3", true) == 0)
                            {
                                m_lexState = 0;
                                returnStatus = K3A;
                                return returnStatus;
                            }
                            else if (string.Compare(v, "4", true) == 0)
                            {
                                m_lexState = 0;
                                returnStatus = K4A;
                                return returnStatus;
                            }
                            else if (string.Compare(v, "5", true) == 0)
                            {
                                m_lexState = 0;
                                returnStatus = K5A;
                                return returnStatus;
                            }
                            else if (string.Compare(v, "6", true) == 0)
                            {
                                m_lexState = 0;
                                returnStatus = K6A;
                                return returnStatus;
                            }
                            else if (string.Compare(v, "7", true) == 0)
                            {
                                m_lexState = 0;
                                returnStatus = K7A;
                                return returnStatus;
                            }
                            else if (string.Compare(v, "8", true) == 0)
                            {
                                m_lexState = 0;
                                returnStatus = K8A;
                                return returnStatus;
                            }
                            else if (string.Compare(v, "9", true) == 0)
                            {
                                m_lexState = 0;
                                returnStatus = K9A;
                                return returnStatus;
                            }
                            else if (string.Compare(v, "10", true) == 0)
                            {
                                m_lexState = 0;
                                returnStatus = K10A;
                                return returnStatus;
                            }
                            else if (string.Compare(v, "11", true) == 0)
                            {
                                m_lexState = 0;
                                returnStatus = K11A;
                                return returnStatus;
                            }
                            else if (string.Compare(v, "12", true) == 0)
                            {
                                m_lexState = 0;
                                returnStatus = K12A;
                                return returnStatus;
                            }
                            else if (string.Compare(v, "13", true) == 0)
                            {
                                m_lexState = 0;
                                returnStatus = K13A;
                                return returnStatus;
                            }
                            else if (string.Compare(v, "14", true) == 0)
                            {
                                m_lexState = 0;
                                returnStatus = K14A;
                                return returnStatus;
                            }
                            else if (string.Compare(v, "15", true) == 0)
                            {
                                m_lexState = 0;
                                returnStatus = K15A;
                                return returnStatus;
                            }
                            else if (string.Compare(v, "16", true) == 0)
                            {
                                m_lexState = 0;
                                returnStatus = K16A;
                                return returnStatus;
                            }
                            // Any other number before an a, for example "17a", returns NUM for 17
                            // and pushes the a back, so the a starts the next token as an
                            // identifier.
                            m_lexState = 0;
                            returnStatus = NUM;
                            KUnGetChar(locCharacter);
                            return returnStatus;
                        }
                        if (string.Compare(c1, "b", true) == 0)
                        {
                            string v = m_token;
                            if (string.Compare(v, "1", true) == 0)
                            {
                                m_lexState = 0;
                                returnStatus = K1B;
                                return returnStatus;
                            }
                            else if (string.Compare(v, "2", true) == 0)
                            {
                                m_lexState = 0;
                                returnStatus = K2B;
                                return returnStatus;
                            }
                            else if (string.Compare(v, "3", true) == 0)
                            {
                                m_lexState = 0;
                                returnStatus = K3B;
                                return returnStatus;
                            }
                            else if (string.Compare(v, "4", true) == 0)
                            {
                                m_lexState = 0;
                                returnStatus = K4B;
                                return returnStatus;
                            }
                            else if (string.Compare(v, "5", true) == 0)
                            {
                                m_lexState = 0;
                                returnStatus = K5B;
                                return returnStatus;
                            }
                            else if (string.Compare(v, "6", true) == 0)
                            {
                                m_lexState = 0;
                                returnStatus = K6B;
                                return returnStatus;
                            }
                            else if (string.Compare(v, "7", true) == 0)
                            {
                                m_lexState = 0;
                                returnStatus = K7B;
                                return returnStatus;
                            }
                            else if (string.Compare(v, "8", true) == 0)
                            {
                                m_lexState = 0;
                                returnStatus = K8B;
                                return returnStatus;
                            }
                            else if (string.Compare(v, "9", true) == 0)
                            {
                                m_lexState = 0;
                                returnStatus = K9B;
                                return returnStatus;
                            }
                            else if (string.Compare(v, "10", true) == 0)
                            {
                                m_lexState = 0;
                                returnStatus = K10B;
                                return returnStatus;
                            }
                            else if (string.Compare(v, "11", true) == 0)
                            {
                                m_lexState = 0;
                                returnStatus = K11B;
                                return returnStatus;
                            }
                            else if (string.Compare(v, "12", true) == 0)
                            {
                                m_lexState = 0;
                                returnStatus = K12B;
                                return returnStatus;
                            }
                            else if (string.Compare(v, "13", true) == 0)
                            {
                                m_lexState = 0;
                                returnStatus = K13B;
                                return returnStatus;
                            }
                            else if (string.Compare(v, "14", true) == 0)
                            {
                                m_lexState = 0;
                                returnStatus = K14B;
                                return returnStatus;
                            }
                            else if (string.Compare(v, "15", true) == 0)
                            {
                                m_lexState = 0;
                                returnStatus = K15B;
                                return returnStatus;
                            }
                            else if (string.Compare(v, "16", true) == 0)
                            {
                                m_lexState = 0;
                                returnStatus = K16B;
                                return returnStatus;
                            }
                            m_lexState = 0;
                            returnStatus = NUM;
                            KUnGetChar(locCharacter);
                            return returnStatus;
                        }
                        // More digits continue the number.
                        if (string.Compare(c1, "0", true) >= 0 && string.Compare(c1, "9", true) <= 0)
                        {
                            m_token += locCharacter;
                            continue;
                        }
                        else if (string.Compare(c1, ".", true) == 0)
                        {
                            // After a decimal point, state 6 accepts only digits, so a suffix
                            // letter after "2.5" is never checked for the K1A..K16B forms.
                            m_token += locCharacter;
                            m_lexState = 6;
                            continue;
                        }
                        // Any other character ends the number and is pushed back for the next
                        // token.
                        m_lexState = 0;
                        returnStatus = NUM;
                        KUnGetChar(locCharacter);
                        return returnStatus;

                    // State 2, inside an identifier. Letters and digits continue it, so "l1meter"
                    // is read as one word.
                    case 2:
                        string c2 = locCharacter;
                        if (string.Compare(c2, "0", true) >= 0 && string.Compare(c2, "9", true) <= 0)
                        {
                            m_token += locCharacter;
                            continue;
                        }
                        else if (string.Compare(c2, "A", true) >= 0 && string.Compare(c2, "Z", true) <= 0)
                        {
                            m_token += Strings.LCase(locCharacter);
                            continue;
                        }
                        else if (string.Compare(c2, "a", true) >= 0 && string.Compare(c2, "z", true) <= 0)
                        {
                            m_token += locCharacter;
                            continue;
                        }

                        // The first character that cannot continue the word is pushed back, and
                        // the collected word is then looked up as a keyword. Anything not listed
                        // becomes KID, with its name in m_token.
                        KUnGetChar(locCharacter);
                        idTest = m_token;
                        if (string.Compare(idTest, "and", true) == 0)
                        {
                            returnStatus = KAND;
                        }
                        else if (string.Compare(idTest, "or", true) == 0)
                        {
                            returnStatus = KOR;
                        }
                        else if (string.Compare(idTest, "year", true) == 0)
                        {
                            returnStatus = KYEAR;
                        }
                        else if (string.Compare(idTest, "month", true) == 0)
                        {
                            returnStatus = KMONTH;
                        }
                        else if (string.Compare(idTest, "dayofweek", true) == 0)
                        {
                            returnStatus = KDOW;
                        }
                        else if (string.Compare(idTest, "day", true) == 0)
                        {
                            returnStatus = KDAY;
                        }
                        else if (string.Compare(idTest, "hour", true) == 0)
                        {
                            returnStatus = KHOUR;
                        }
                        else if (string.Compare(idTest, "minute", true) == 0)
                        {
                            returnStatus = KMINUTE;
                        }
                        else if (string.Compare(idTest, "second", true) == 0)
                        {
                            returnStatus = KSECOND;
                        }
                        else if (string.Compare(idTest, "remloc", true) == 0)
                        {
                            returnStatus = KREMLOC;
                        }
                        else if (string.Compare(idTest, "mutestatestatus", true) == 0)
                        {
                            returnStatus = KMUTESTATESTATUS;
                        }
                        else if (string.Compare(idTest, "mutestatemeter", true) == 0)
                        {
                            returnStatus = KMUTESTATEMETER;
                        }
                        else if (string.Compare(idTest, "exit", true) == 0)
                        {
                            // exit and return below both give KEXIT and compile the same way.
                            returnStatus = KEXIT;
                        }
                        else if (string.Compare(idTest, "return", true) == 0)
                        {
                            returnStatus = KEXIT;
                        }
                        else if (string.Compare(idTest, "kill", true) == 0)
                        {
                            returnStatus = KKILL;
                        }
                        else if (string.Compare(idTest, "end", true) == 0)
                        {
                            // end alone gives K1END and endif gives KIFEND. The IF statement
                            // accepts either ENDIF or the two-word END IF.
                            returnStatus = K1END;
                        }
                        else if (string.Compare(idTest, "endif", true) == 0)
                        {
                            returnStatus = KIFEND;
                        }
                        else if (string.Compare(idTest, "goto", true) == 0)
                        {
                            returnStatus = KGOTO;
                        }
                        else if (string.Compare(idTest, "if", true) == 0)
                        {
                            returnStatus = KIF;
                        }
                        else if (string.Compare(idTest, "me", true) == 0)
                        {
                            returnStatus = KME;
                        }
                        else if (string.Compare(idTest, "then", true) == 0)
                        {
                            returnStatus = KTHEN;
                        }
                        else if (string.Compare(idTest, "while", true) == 0)
                        {
                            returnStatus = KWHILE;
                        }
                        else if (string.Compare(idTest, "else", true) == 0)
                        {
                            returnStatus = KELSE;
                        }
                        else if (string.Compare(idTest, "for", true) == 0)
                        {
                            returnStatus = KFOR;
                        }
                        else if (string.Compare(idTest, "command", true) == 0)
                        {
                            returnStatus = KCOMMAND;
                        }
                        else if (string.Compare(idTest, "macro", true) == 0)
                        {
                            returnStatus = KMACRO;
                        }
                        else if (string.Compare(idTest, "mend", true) == 0)
                        {
                            returnStatus = KMACEND;
                        }
                        else if (string.Compare(idTest, "capture", true) == 0)
                        {
                            returnStatus = KCAPTURE;
                        }
                        else if (string.Compare(idTest, "delay", true) == 0)
                        {
                            returnStatus = KDELAY;
                        }
                        else if (string.Compare(idTest, "print", true) == 0)
                        {
                            returnStatus = KPRINT;
                        }
                        else if (string.Compare(idTest, "warning", true) == 0)
                        {
                            returnStatus = KWARN;
                        }
                        else if (string.Compare(idTest, "beep", true) == 0)
                        {
                            returnStatus = KBEEP;
                        }
                        else if (string.Compare(idTest, "GA", true) == 0)
                        {
                            // These compare ignoring case against the lower-cased word, so "ga"
                            // and "gb" match.
                            returnStatus = KGAVAR;
                        }
                        else if (string.Compare(idTest, "GB", true) == 0)
                        {
                            returnStatus = KGBVAR;
                        }
                        else if (string.Compare(idTest, "metercc", true) == 0)
                        {
                            // The token names do not always match their keywords: metercc gives
                            // KCALIB and, further down, note gives KLOG.
                            returnStatus = KCALIB;
                        }
                        else if (string.Compare(idTest, "g", true) == 0)
                        {
                            returnStatus = KGLOBAL;
                        }
                        else if (string.Compare(idTest, "status", true) == 0)
                        {
                            returnStatus = KSTATUS;
                        }
                        else if (string.Compare(idTest, "program", true) == 0)
                        {
                            returnStatus = KPROGRAM;
                        }
                        else if (string.Compare(idTest, "meter", true) == 0)
                        {
                            returnStatus = KMETER;
                        }
                        else if (string.Compare(idTest, "meterad", true) == 0)
                        {
                            returnStatus = KMETERAD;
                        }
                        else if (string.Compare(idTest, "l1meter", true) == 0)
                        {
                            returnStatus = L1METER;
                        }
                        else if (string.Compare(idTest, "meterf", true) == 0)
                        {
                            returnStatus = KMETERF;
                        }
                        else if (string.Compare(idTest, "l2meter", true) == 0)
                        {
                            returnStatus = L2METER;
                        }
                        else if (string.Compare(idTest, "u1meter", true) == 0)
                        {
                            returnStatus = U1METER;
                        }
                        else if (string.Compare(idTest, "u2meter", true) == 0)
                        {
                            returnStatus = U2METER;
                        }
                        else if (string.Compare(idTest, "wend", true) == 0)
                        {
                            returnStatus = KWEND;
                        }
                        else if (string.Compare(idTest, "mutemeter", true) == 0)
                        {
                            returnStatus = MUTMET;
                        }
                        else if (string.Compare(idTest, "unmutemeter", true) == 0)
                        {
                            returnStatus = UNMUTMET;
                        }
                        else if (string.Compare(idTest, "mutestatus", true) == 0)
                        {
                            returnStatus = MUTSTAT;
                        }
                        else if (string.Compare(idTest, "unmutestatus", true) == 0)
                        {
                            returnStatus = UNMUTSTAT;
                        }
                        else if (string.Compare(idTest, "meteroff", true) == 0)
                        {
                            returnStatus = KMETOFF;
                        }
                        else if (string.Compare(idTest, "meteron", true) == 0)
                        {
                            returnStatus = KMETON;
                        }
                        else if (string.Compare(idTest, "alarm", true) == 0)
                        {
                            returnStatus = KALARM;
                        }
                        else if (string.Compare(idTest, "meternc", true) == 0)
                        {
                            returnStatus = METERNC;
                        }
                        else if (string.Compare(idTest, "high", true) == 0)
                        {
                            returnStatus = HIGH;
                        }
                        else if (string.Compare(idTest, "low", true) == 0)
                        {
                            returnStatus = LOW;
                        }
                        else if (string.Compare(idTest, "on", true) == 0)
                        {
                            returnStatus = KON;
                        }
                        else if (string.Compare(idTest, "off", true) == 0)
                        {
                            returnStatus = KOFF;
                        }
                        else if (string.Compare(idTest, "note", true) == 0)
                        {
                            // note produces KLOG, which Statement compiles with the KLOGOP opcode
                            // (94).
                            returnStatus = KLOG;
                        }
                        else if (string.Compare(idTest, "sqr", true) == 0)
                        {
                            returnStatus = KSQR;
                        }
                        else if (string.Compare(idTest, "pow", true) == 0)
                        {
                            returnStatus = KPOW;
                        }
                        else if (string.Compare(idTest, "exp", true) == 0)
                        {
                            returnStatus = KEXP;
                        }
                        else if (string.Compare(idTest, "loge", true) == 0)
                        {
                            returnStatus = KLOGE;
                        }
                        else if (string.Compare(idTest, "sin", true) == 0)
                        {
                            returnStatus = KSIN;
                        }
                        else if (string.Compare(idTest, "cos", true) == 0)
                        {
                            returnStatus = KCOS;
                        }
                        else if (string.Compare(idTest, "tan", true) == 0)
                        {
                            returnStatus = KTAN;
                        }
                        else
                        {
                            returnStatus = KID;
                        }
                        return returnStatus;

                    // State 3 follows '!'. '!=' gives KNE; otherwise the character is pushed back
                    // and '!' alone is KNOT. In both cases m_token holds just the '!'.
                    case 3:
                        string c3 = locCharacter;
                        if (string.Compare(c3, "=", true) == 0)
                        {
                            returnStatus = KNE;
                        }
                        else
                        {
                            KUnGetChar(locCharacter);
                            returnStatus = KNOT;
                        }
                        return returnStatus;

                    // State 4 follows '='. '==' gives KEQ with m_token "=="; a lone '=' gives
                    // KASIGN, and the next character is pushed back.
                    case 4:
                        string c4 = locCharacter;
                        if (string.Compare(c4, "=", true) == 0)
                        {
                            m_token += locCharacter;
                            returnStatus = KEQ;
                        }
                        else
                        {
                            KUnGetChar(locCharacter);
                            returnStatus = KASIGN;
                        }
                        return returnStatus;

                    // State 5 collects string contents up to the closing quote. There is no way to
                    // escape a quote inside a string, and a string still open at end of input
                    // makes Lex return 0. A line break inside the quotes becomes part of the text
                    // and does not advance m_lineNumber.
                    case 5:
                        string c5 = locCharacter;
                        if (string.Compare(c5, "\"", true) == 0)
                        {
                            returnStatus = KSTRING;
                            return returnStatus;
                        }
                        m_token += locCharacter;
                        continue;

                    // State 6 collects the digits after a decimal point; the first non-digit ends
                    // the number and is pushed back.
                    case 6:
                        string c6 = locCharacter;
                        if (string.Compare(c6, "0", true) >= 0 && string.Compare(c6, "9", true) <= 0)
                        {
                            m_token += locCharacter;
                            continue;
                        }
                        m_lexState = 0;
                        returnStatus = NUM;
                        KUnGetChar(locCharacter);
                        return returnStatus;

                    // State 7 follows a carriage return. A line feed is taken in and counted; the
                    // next character ends the token as KCRLF and is pushed back. SetFileBuffer
                    // turns each "\n" into "\r\n", so text that already used "\r\n" arrives as
                    // "\r\r\n" and yields two KCRLF tokens for one counted line; Statement accepts
                    // the extra one as an empty statement.
                    case 7:
                        string c7 = locCharacter;
                        if (string.Compare(c7, "\n", true) == 0)
                        {
                            m_lineNumber = m_lineNumber + 1;
                            continue;
                        }
                        m_lexState = 0;
                        m_lastLexCrLf = true;
                        returnStatus = KCRLF;
                        KUnGetChar(locCharacter);
                        return returnStatus;

                    // State 8 follows '<'. '<>' gives KNE; otherwise the result is KLT with the
                    // character pushed back, so '<=' scans as '<' then '='.
                    case 8:
                        string c8 = locCharacter;
                        if (string.Compare(c8, ">", true) == 0)
                        {
                            returnStatus = KNE;
                            m_lexState = 0;
                            return returnStatus;
                        }
                        m_lexState = 0;
                        returnStatus = KLT;
                        KUnGetChar(locCharacter);
                        return returnStatus;

                    // State 9 skips comment text until a carriage return, then moves to state 10
                    // (KMACRO has the value 10). State 10 skips to the line feed, counts the line
                    // and returns to state 0. No KCRLF token is produced for the line break that
                    // ends a comment.
                    case 9:
                        string c9 = locCharacter;
                        if (string.Compare(c9, Constants.vbCr, true) == 0)
                        {
                            m_lexState = KMACRO;
                        }
                        continue;

                    case 10:
                        string c10 = locCharacter;
                        if (string.Compare(c10, "\n", true) == 0)
                        {
                            m_lineNumber = m_lineNumber + 1;
                            m_lexState = 0;
                        }
                        continue;
                }
            }

            // Reached only when the input runs out, and returnStatus is 0 at that point.
            return returnStatus;
        }

        /// <summary>
        /// Removes and returns the top of the address stack. Each PopAdd in Statement matches an
        /// earlier PushAdd in the same IF or WHILE case, so the stack is balanced again after each
        /// complete IF or WHILE.
        /// </summary>
        private int PopAdd()
        {
            m_stackIndex += -1;
            int returnStatus = m_addStack[m_stackIndex];
            return returnStatus;
        }

        /// <summary>
        /// Entry point after SetFileBuffer, and after InitCompiler when the instance is reused. It
        /// requires the header MACRO "name" followed by a line break or ':', then compiles
        /// statements until MEND or end of input, and closes the code with ENDOP (0). It returns 0
        /// with ErrorMessage "OK", or the first error line. On a little-endian host, MACRO "t",
        /// then x = 1, then MEND on a fresh instance compiles to 50, 0x3F, 0x80, 0, 0, 48, 0, 0.
        /// </summary>
        public int Program()
        {
            int returnStatus;
            int locToken = Lex();

            // The first token must be macro. A leading blank line produces KCRLF and is rejected
            // here, while a leading comment line is skipped inside Lex and produces no token.
            if (locToken != KMACRO)
            {
                returnStatus = Conversions.ToInteger(GetErrorLine());
                ErrorMessage = "Syntax error in macro";
                return returnStatus;
            }

            locToken = Lex();

            // The name must be a double-quoted string; a bare word scans as KID and fails here.
            if (locToken != KSTRING)
            {
                returnStatus = Conversions.ToInteger(GetErrorLine());
                ErrorMessage = "Missing macro name";
                return returnStatus;
            }

            // An empty string "" scans as KSTRING with an empty m_token and is rejected here.
            if (string.Compare(m_token, "", true) != 0)
            {
                ProgramName = m_token;
            }
            else
            {
                returnStatus = Conversions.ToInteger(GetErrorLine());
                ErrorMessage = "Missing macro name";
                return returnStatus;
            }

            locToken = Lex();
            // The header has to end before the body starts, either with a line break or with ':'
            // so that a statement can follow on the same line.
            if (locToken != KCRLF && locToken != KCOLON)
            {
                returnStatus = Conversions.ToInteger(GetErrorLine());
                ErrorMessage = "End of line or ':' required";
                return returnStatus;
            }

            GetLine();

            // Compile program
            int statementStatus = Statement();
            if (statementStatus != 0)
            {
                returnStatus = statementStatus;
                return returnStatus;
            }

            locToken = Lex();
            // The loop stops at MEND or at end of input (token 0); nothing after MEND is read. Any
            // other token is pushed back, so Statement sees it as its own first token.
            while (!(locToken == KMACEND) & !(locToken == 0))
            {
                UnLex(locToken);
                statementStatus = Statement();

                if (statementStatus != 0)
                {
                    returnStatus = statementStatus;
                    return returnStatus;
                }

                locToken = Lex();
            }

            // ENDOP closes the code, and on success ProgramCode always ends with this byte.
            ProgramCode[TokenIndex] = 0;
            TokenIndex++;

            returnStatus = 0;
            ErrorMessage = "OK";
            return returnStatus;
        }

        /// <summary>
        /// Pushes a ProgramCode offset. The array has 32 slots, so open IF and WHILE blocks that
        /// hold more than 32 offsets at once make this write throw IndexOutOfRangeException. An
        /// open IF holds one entry and an open WHILE holds two.
        /// </summary>
        private void PushAdd(int add)
        {
            m_addStack[m_stackIndex] = add;
            m_stackIndex++;
        }

        /// <summary>
        /// Looks a name up without allocating. It returns the name's slot, 0 to 31, or 32 when the
        /// name has never been registered. Factor uses it for reads, so only names already assigned
        /// earlier in the text resolve.
        /// </summary>
        private int RetIdAddress(string id)
        {
            int label1;
            for (label1 = 0; label1 < 32 && !(Operators.CompareString(m_idAddress[label1], id, true) == 0); label1++)
            {
            }

            return label1;
        }

        /// <summary>
        /// Stores the source for Lex. Each "\n" becomes "\r\n", so every line break starts with the
        /// carriage return that Lex state 0 looks for, and one space is appended so that a final
        /// word or number is ended by a character and not by end of input. Null or empty input
        /// gives an empty buffer, and Program then reports a syntax error at its first token. The
        /// read position is not reset here.
        /// </summary>
        public void SetFileBuffer(string buffer)
        {
            if (!string.IsNullOrEmpty(buffer))
                m_fileBuffer = buffer.Replace("\n", "\r\n") + " ";
            else
                m_fileBuffer = string.Empty;

            GetLine();
        }

        /// <summary>
        /// Compiles one statement, chosen by its first token, and writes its opcode after the code
        /// of its arguments. Nearly every form must end with a line break or ':', checked through
        /// Lex and followed by GetLine, so several statements can share a line when separated by
        /// ':'. A first token with no case here, such as a bare number, is consumed and produces
        /// neither code nor an error. Returns 0 or the first error line; IF and WHILE call
        /// Statement recursively for their bodies.
        /// </summary>
        private int Statement()
        {
            int returnStatus;

            int locToken = Lex();
            int statusBuffer;
            int varAddress;
            int temp;

            switch (locToken)
            {
                // EXIT and RETURN emit ENDOP (0), the same byte Program writes to close the code.
                case KEXIT:
                    locToken = Lex();
                    if (!(locToken == KCRLF) & !(locToken == KCOLON))
                    {
                        returnStatus = Conversions.ToInteger(GetErrorLine());
                        ErrorMessage = "End of line or ':' required";
                        return returnStatus;
                    }
                    GetLine();
                    ProgramCode[TokenIndex] = 0;
                    TokenIndex++;
                    break;

                // MACRO takes three expressions. After them it pushes the constant 64 and emits
                // ADD, so the bytes are the same as if the third argument had been written as "c +
                // 64", and then MULCM (16) follows.
                case KMACRO:
                    statusBuffer = Expr();

                    if (statusBuffer != 0)
                    {
                        returnStatus = statusBuffer;
                        return returnStatus;
                    }

                    // Lex is called directly inside the test, so a missing comma is reported at
                    // the line of whatever token was found instead.
                    if (Lex() != COMMA)
                    {
                        returnStatus = Conversions.ToInteger(GetErrorLine());
                        ErrorMessage = "Missing ',' in MACRO";
                        return returnStatus;
                    }

                    statusBuffer = Expr();

                    if (statusBuffer != 0)
                    {
                        returnStatus = statusBuffer;
                        return returnStatus;
                    }

                    if (Lex() != COMMA)
                    {
                        returnStatus = Conversions.ToInteger(GetErrorLine());
                        ErrorMessage = "Missing ',' in MACRO";
                        return returnStatus;
                    }

                    statusBuffer = Expr();

                    if (statusBuffer != 0)
                    {
                        returnStatus = statusBuffer;
                        return returnStatus;
                    }

                    locToken = Lex();
                    if (!(locToken == KCRLF) & !(locToken == KCOLON))
                    {
                        returnStatus = Conversions.ToInteger(GetErrorLine());
                        ErrorMessage = "End of line or ':' required after MACRO";
                        return returnStatus;
                    }

                    GetLine();
                    // 50 is PUSHI and 51 is ADD, the opcode that '+' compiles to in Term.
                    ProgramCode[TokenIndex] = 50;
                    TokenIndex++;
                    ProgramFloat(64f);

                    ProgramCode[TokenIndex] = 51;
                    TokenIndex++;
                    ProgramCode[TokenIndex] = 16;
                    TokenIndex++;
                    break;

                // COMMAND hands its three expressions straight to MULCM (16) with no added
                // constant.
                case KCOMMAND:
                    statusBuffer = Expr();

                    if (statusBuffer != 0)
                    {
                        returnStatus = statusBuffer;
                        return returnStatus;
                    }

                    if (Lex() != COMMA)
                    {
                        returnStatus = Conversions.ToInteger(GetErrorLine());
                        ErrorMessage = "Missing ',' in COMMAND";
                        return returnStatus;
                    }

                    statusBuffer = Expr();
                    if (statusBuffer != 0)
                    {
                        returnStatus = statusBuffer;
                        return returnStatus;
                    }

                    if (Lex() != COMMA)
                    {
                        returnStatus = Conversions.ToInteger(GetErrorLine());
                        ErrorMessage = "Missing ',' in COMMAND";
                        return returnStatus;
                    }

                    statusBuffer = Expr();
                    if (statusBuffer != 0)
                    {
                        returnStatus = statusBuffer;
                        return returnStatus;
                    }

                    locToken = Lex();
                    if (!(locToken == KCRLF) & !(locToken == KCOLON))
                    {
                        returnStatus = Conversions.ToInteger(GetErrorLine());
                        ErrorMessage = "End of line or ':' required after COMMAND";
                        return returnStatus;
                    }

                    GetLine();

                    ProgramCode[TokenIndex] = 16;
                    TokenIndex++;
                    break;

                // CAPTURE takes two expressions and supplies the constant 128 as the third value
                // ahead of MULCM.
                case KCAPTURE:
                    statusBuffer = Expr();
                    if (statusBuffer != 0)
                    {
                        returnStatus = statusBuffer;
                        return returnStatus;
                    }

                    if (Lex() != COMMA)
                    {
                        returnStatus = Conversions.ToInteger(GetErrorLine());
                        ErrorMessage = "Missing ',' in CAPTURE";
                        return returnStatus;
                    }

                    statusBuffer = Expr();
                    if (statusBuffer != 0)
                    {
                        returnStatus = statusBuffer;
                        return returnStatus;
                    }

                    locToken = Lex();
                    if (!(locToken == KCRLF) & !(locToken == KCOLON))
                    {
                        returnStatus = Conversions.ToInteger(GetErrorLine());
                        ErrorMessage = "End of line or ':' required after CAPTURE";
                        return returnStatus;
                    }

                    GetLine();

                    ProgramCode[TokenIndex] = 50;
                    TokenIndex++;
                    ProgramFloat(128f);

                    ProgramCode[TokenIndex] = 16;
                    TokenIndex++;
                    break;

                // KILL, DELAY and the mute and meter on/off statements below share one shape: one
                // expression, the end of the line, then one opcode after the value's code. The
                // opcodes are 93 for KILL, 17 for DELAY, 71 and 72 for MUTEMETER and UNMUTEMETER,
                // 69 and 70 for MUTESTATUS and UNMUTESTATUS, and 67 and 68 for METEROFF and
                // METERON.
                case KKILL:
                    statusBuffer = Expr();
                    if (statusBuffer != 0)
                    {
                        returnStatus = statusBuffer;
                        return returnStatus;
                    }

                    locToken = Lex();
                    if (!(locToken == KCRLF) & !(locToken == KCOLON))
                    {
                        returnStatus = Conversions.ToInteger(GetErrorLine());
                        ErrorMessage = "End of line or ':' required after KILL";
                        return returnStatus;
                    }

                    GetLine();
                    ProgramCode[TokenIndex] = 93;
                    TokenIndex++;
                    break;

                case KDELAY:
                    statusBuffer = Expr();
                    if (statusBuffer != 0)
                    {
                        returnStatus = statusBuffer;
                        return returnStatus;
                    }

                    locToken = Lex();
                    if (!(locToken == KCRLF) & !(locToken == KCOLON))
                    {
                        returnStatus = Conversions.ToInteger(GetErrorLine());
                        ErrorMessage = "End of line or ':' required after DELAY";
                        return returnStatus;
                    }

                    GetLine();
                    ProgramCode[TokenIndex] = 17;
                    TokenIndex++;
                    break;

                case MUTMET:
                    statusBuffer = Expr();
                    if (statusBuffer != 0)
                    {
                        returnStatus = statusBuffer;
                        return returnStatus;
                    }

                    locToken = Lex();
                    if (!(locToken == KCRLF) & !(locToken == KCOLON))
                    {
                        returnStatus = Conversions.ToInteger(GetErrorLine());
                        ErrorMessage = "End of line or ':' required after MUTEMETER";
                        return returnStatus;
                    }

                    GetLine();
                    ProgramCode[TokenIndex] = 71;
                    TokenIndex++;
                    break;

                case UNMUTMET:
                    statusBuffer = Expr();
                    if (statusBuffer != 0)
                    {
                        returnStatus = statusBuffer;
                        return returnStatus;
                    }

                    locToken = Lex();
                    if (!(locToken == KCRLF) & !(locToken == KCOLON))
                    {
                        returnStatus = Conversions.ToInteger(GetErrorLine());
                        ErrorMessage = "End of line or ':' required after UNMUTEMETER";
                        return returnStatus;
                    }

                    GetLine();
                    ProgramCode[TokenIndex] = 72;
                    TokenIndex++;
                    break;

                case MUTSTAT:
                    statusBuffer = Expr();
                    if (statusBuffer != 0)
                    {
                        returnStatus = statusBuffer;
                        return returnStatus;
                    }

                    locToken = Lex();
                    if (!(locToken == KCRLF) & !(locToken == KCOLON))
                    {
                        returnStatus = Conversions.ToInteger(GetErrorLine());
                        ErrorMessage = "End of line or ':' required after MUTESTATUS";
                        return returnStatus;
                    }

                    GetLine();
                    ProgramCode[TokenIndex] = 69;
                    TokenIndex++;
                    break;

                case UNMUTSTAT:
                    statusBuffer = Expr();
                    if (statusBuffer != 0)
                    {
                        returnStatus = statusBuffer;
                        return returnStatus;
                    }

                    locToken = Lex();
                    if (!(locToken == KCRLF) & !(locToken == KCOLON))
                    {
                        returnStatus = Conversions.ToInteger(GetErrorLine());
                        ErrorMessage = "End of line or ':' required after UNMUTESTATUS";
                        return returnStatus;
                    }

                    GetLine();
                    ProgramCode[TokenIndex] = 70;
                    TokenIndex++;
                    break;

                case KMETOFF:
                    statusBuffer = Expr();
                    if (statusBuffer != 0)
                    {
                        returnStatus = statusBuffer;
                        return returnStatus;
                    }

                    locToken = Lex();
                    if (!(locToken == KCRLF) & !(locToken == KCOLON))
                    {
                        returnStatus = Conversions.ToInteger(GetErrorLine());
                        ErrorMessage = "End of line or ':' required after METEROFF";
                        return returnStatus;
                    }

                    GetLine();
                    ProgramCode[TokenIndex] = 67;
                    TokenIndex++;
                    break;

                case KMETON:
                    statusBuffer = Expr();
                    if (statusBuffer != 0)
                    {
                        returnStatus = statusBuffer;
                        return returnStatus;
                    }

                    locToken = Lex();
                    if (!(locToken == KCRLF) & !(locToken == KCOLON))
                    {
                        returnStatus = Conversions.ToInteger(GetErrorLine());
                        ErrorMessage = "End of line or ':' required after METERON";
                        return returnStatus;
                    }

                    GetLine();
                    ProgramCode[TokenIndex] = 68;
                    TokenIndex++;
                    break;

                // IF compiles to the condition's code, then JZERO with a two-byte target, then the
                // THEN body, and with ELSE a JMP over the else body. The JZERO target is first
                // written as 0 0 and its offset pushed. At ELSE it is popped and patched to the
                // start of the else body, and the JMP's placeholder is pushed instead. At the end,
                // the remaining placeholder is patched with the offset after the whole IF. THEN
                // must end its line, so single-line IF is not accepted.
                case KIF:
                    statusBuffer = LCond();

                    if (statusBuffer != 0)
                    {
                        returnStatus = statusBuffer;
                        return returnStatus;
                    }

                    // The condition is parsed by LCond, so AND and OR are allowed here but not
                    // inside parentheses within it.
                    locToken = Lex();
                    if (locToken != KTHEN)
                    {
                        returnStatus = Conversions.ToInteger(GetErrorLine());
                        ErrorMessage = "Missing THEN after IF statement";
                        return returnStatus;
                    }

                    locToken = Lex();

                    if (!(locToken == KCRLF) & !(locToken == KCOLON))
                    {
                        returnStatus = Conversions.ToInteger(GetErrorLine());
                        ErrorMessage = "End of line or ':' required after THEN";
                        return returnStatus;
                    }

                    GetLine();
                    // For example, an IF starting at offset 0 whose condition takes 7 bytes puts
                    // JZERO at 7 and the placeholder at 8 and 9. If the body ends at 20 with
                    // ENDIF, bytes 8 and 9 become 0 and 20.
                    ProgramCode[TokenIndex] = 47;
                    TokenIndex++;
                    PushAdd(TokenIndex);
                    ProgramCode[TokenIndex] = 0;
                    TokenIndex++;
                    ProgramCode[TokenIndex] = 0;
                    TokenIndex++;
                    
                    locToken = Lex();
                    // The THEN body ends at END, ENDIF, ELSE or end of input; every other token is
                    // pushed back and compiled as a statement.
                    while (!(locToken == K1END) && !(locToken == KIFEND) && !(locToken == 0) && !(locToken == KELSE))
                    {
                        UnLex(locToken);
                        statusBuffer = Statement();
                        if (statusBuffer != 0)
                        {
                            return statusBuffer;
                        }
                        locToken = Lex();
                    }

                    if (locToken == KELSE)
                    {
                        // Pops the JZERO placeholder so it can be pointed at the else body once
                        // the JMP has been written.
                        statusBuffer = PopAdd();
                        ProgramCode[TokenIndex] = 46;
                        TokenIndex++;
                        PushAdd(TokenIndex);
                        ProgramCode[TokenIndex] = 0;
                        TokenIndex++;
                        ProgramCode[TokenIndex] = 0;
                        TokenIndex++;
                        // The high byte is the offset divided by 256 and rounded down, and the low
                        // byte is the offset modulo 256; offset 300 gives 1 and 44. Patching after
                        // the JMP is written makes a false condition land on the first else
                        // statement and not on the JMP.
                        ProgramCode[statusBuffer] = (byte)Math.Round(Conversion.Int(TokenIndex / 256.0));
                        
                        // TokenIndex is never negative, so the remainder fits in a byte and the
                        // checked conversion does not throw.
                        checked
                        {
                            ProgramCode[statusBuffer + 1] = (byte)(TokenIndex % 256);
                        }

                        locToken = Lex();

                        // The else body ends only at END, ENDIF or end of input; a second ELSE is
                        // compiled as a statement with no case and consumed.
                        while (!(locToken == K1END) && !(locToken == KIFEND) && !(locToken == 0))
                        {
                            UnLex(locToken);
                            statusBuffer = Statement();
                            if (statusBuffer != 0)
                            {
                                return statusBuffer;
                            }
                            locToken = Lex();
                        }
                    }

                    // End of input inside an IF ends both body loops with token 0 and is reported
                    // here.
                    if (!(locToken == K1END) & !(locToken == KIFEND))
                    {
                        returnStatus = Conversions.ToInteger(GetErrorLine());
                        ErrorMessage = "Missing ENDIF after IF statement";
                        return returnStatus;
                    }

                    // END must be followed by IF; END alone, or END followed by anything else, is
                    // an error.
                    if (locToken == K1END)
                    {
                        locToken = Lex();

                        if (locToken != KIF)
                        {
                            returnStatus = Conversions.ToInteger(GetErrorLine());
                            ErrorMessage = "Missing ENDIF after IF statement";
                            return returnStatus;
                        }
                    }

                    locToken = Lex();
                    if (!(locToken == KCRLF) & !(locToken == KCOLON))
                    {
                        returnStatus = Conversions.ToInteger(GetErrorLine());
                        ErrorMessage = "End of line or ':' required";
                        return returnStatus;
                    }
                    GetLine();
                    // Without ELSE this pops the JZERO placeholder; with ELSE it pops the JMP
                    // placeholder. Either way the jump lands on the code after the IF.
                    statusBuffer = PopAdd();
                    ProgramCode[statusBuffer] = (byte)Math.Round(Conversion.Int(TokenIndex / 256.0));
                    
                    checked
                    {
                        ProgramCode[statusBuffer + 1] = (byte)(TokenIndex % 256);
                    }
                    break;

                // WHILE records its own start offset, compiles the condition, then writes JZERO
                // with a placeholder whose offset is pushed as well. SwapStack puts the start
                // offset back on top. Statements in the body push and pop in balance, so both
                // entries are still in place at WEND, which emits a JMP back to the start and
                // patches JZERO to the offset after that JMP.
                case KWHILE:
                    PushAdd(TokenIndex);
                    statusBuffer = LCond();

                    if (statusBuffer != 0)
                    {
                        returnStatus = statusBuffer;
                        return returnStatus;
                    }

                    ProgramCode[TokenIndex] = 47;
                    TokenIndex++;
                    PushAdd(TokenIndex);

                    // After the swap the stack holds the placeholder offset below the start
                    // offset, the order in which WEND pops them.
                    SwapStack();

                    ProgramCode[TokenIndex] = 0;
                    TokenIndex++;
                    ProgramCode[TokenIndex] = 0;
                    TokenIndex++;

                    locToken = Lex();

                    if (!(locToken == KCRLF) & !(locToken == KCOLON))
                    {
                        returnStatus = Conversions.ToInteger(GetErrorLine());
                        ErrorMessage = "End of line or ':' required";
                        return returnStatus;
                    }

                    GetLine();

                    locToken = Lex();

                    // The body runs until WEND or end of input; at end of input the next Lex also
                    // returns 0 and fails the end-of-line check.
                    while (!(locToken == KWEND) & !(locToken == 0))
                    {
                        UnLex(locToken);
                        statusBuffer = Statement();
                        if (statusBuffer != 0)
                        {
                            return statusBuffer;
                        }
                        locToken = Lex();
                    }

                    // WEND itself has to be followed by a line break or ':'.
                    locToken = Lex();

                    if (!(locToken == KCRLF) & !(locToken == KCOLON))
                    {
                        returnStatus = Conversions.ToInteger(GetErrorLine());
                        ErrorMessage = "End of line or ':' required";
                        return returnStatus;
                    }

                    GetLine();
                    ProgramCode[TokenIndex] = 46;
                    TokenIndex++;

                    // For example, a WHILE starting at 10 whose condition fills 10 to 16 has JZERO
                    // at 17 and the placeholder at 18 and 19. If the body ends at 30, JMP is
                    // written at 30 with target bytes 0 and 10 at 31 and 32, and bytes 18 and 19
                    // become 0 and 33.
                    temp = PopAdd();

                    ProgramCode[TokenIndex] = (byte)Math.Round(Conversion.Int(temp / 256.0));
                    TokenIndex++;
                    ProgramCode[TokenIndex] = (byte)(temp % 256);
                    TokenIndex++;

                    // The second pop yields the JZERO placeholder, which now gets the offset just
                    // past the JMP's target bytes.
                    statusBuffer = PopAdd();
                    ProgramCode[statusBuffer] = (byte)Math.Round(Conversion.Int(TokenIndex / 256.0));

                    checked
                    {
                        ProgramCode[statusBuffer + 1] = (byte)(TokenIndex % 256);
                    }

                    break;

                // Assignment to a local variable. The slot is allocated before the right side is
                // compiled, so a first assignment may read its own variable: with an empty table,
                // "x = x + 1" becomes 49 0, 50 and the bytes of 1.0f, 51, then 48 0.
                case KID:
                    varAddress = GetIdAddress(m_token);
                    // GetIdAddress returns 45 when the table is full, which fails this test.
                    if (varAddress >= 32)
                    {
                        returnStatus = Conversions.ToInteger(GetErrorLine());
                        ErrorMessage = "Too many variables used. Up to 32 variables are allowed";
                        return returnStatus;
                    }

                    locToken = Lex();
                    if (locToken == KASIGN)
                    {
                        statusBuffer = Expr();
                        if (statusBuffer != 0)
                        {
                            returnStatus = statusBuffer;
                            return returnStatus;
                        }
                        ProgramCode[TokenIndex] = 48;
                        TokenIndex++;
                        ProgramCode[TokenIndex] = (byte)varAddress;
                        TokenIndex++;
                    }
                    else
                    {
                        returnStatus = Conversions.ToInteger(GetErrorLine());
                        ErrorMessage = "Unrecognized term, or missing '=' for variable assignment";
                        return returnStatus;
                    }

                    locToken = Lex();

                    if (!(locToken == KCRLF) & !(locToken == KCOLON))
                    {
                        returnStatus = Conversions.ToInteger(GetErrorLine());
                        ErrorMessage = "End of line or ':' required after variable assignment";
                        return returnStatus;
                    }

                    GetLine();
                    break;

                // The indexed stores share one shape: NAME(index) = value compiles to code(index),
                // code(value), then one opcode. This case writes METASIGN (66); the ones below
                // write STOREMETF (104), 62 to 65 for the limit names, STOREGB (77) and STORECAL
                // (79). The index code is always written first and the value code second.
                case KMETERAD:
                    locToken = Lex();
                    if (locToken == LPAREN)
                    {
                        statusBuffer = Expr();

                        if (statusBuffer != 0)
                        {
                            returnStatus = statusBuffer;
                            return returnStatus;
                        }

                        locToken = Lex();

                        if (locToken == RPAREN)
                        {
                            locToken = Lex();
                            if (locToken == KASIGN)
                            {
                                statusBuffer = Expr();
                                if (statusBuffer != 0)
                                {
                                    returnStatus = statusBuffer;
                                    return returnStatus;
                                }

                                ProgramCode[TokenIndex] = 66;
                                TokenIndex++;
                            }
                            else
                            {
                                returnStatus = Conversions.ToInteger(GetErrorLine());
                                ErrorMessage = "Need '=' to finish METERAD statement";
                                return returnStatus;
                            }
                        }
                        else
                        {
                            returnStatus = Conversions.ToInteger(GetErrorLine());
                            ErrorMessage = "Missing ')' at end of METERAD";
                            return returnStatus;
                        }
                    }
                    else
                    {
                        returnStatus = Conversions.ToInteger(GetErrorLine());
                        ErrorMessage = "Missing '(' after METERAD";
                        return returnStatus;
                    }

                    locToken = Lex();
                    if (!(locToken == KCRLF) & !(locToken == KCOLON))
                    {
                        returnStatus = Conversions.ToInteger(GetErrorLine());
                        ErrorMessage = "End of line or ':' required after METERAD statement";
                        return returnStatus;
                    }

                    GetLine();
                    break;

                // Same form as METERAD, finished by STOREMETF (104); METERF(i) in an expression
                // reads with PUSHMETF (103).
                case KMETERF:
                    locToken = Lex();
                    if (locToken == LPAREN)
                    {
                        statusBuffer = Expr();

                        if (statusBuffer != 0)
                        {
                            returnStatus = statusBuffer;
                            return returnStatus;
                        }

                        locToken = Lex();

                        if (locToken == RPAREN)
                        {
                            locToken = Lex();
                            if (locToken == KASIGN)
                            {
                                statusBuffer = Expr();
                                if (statusBuffer != 0)
                                {
                                    returnStatus = statusBuffer;
                                    return returnStatus;
                                }
                                
                                ProgramCode[TokenIndex] = 104;
                                TokenIndex++;
                            }
                            else
                            {
                                returnStatus = Conversions.ToInteger(GetErrorLine());
                                ErrorMessage = "Need '=' to finish METERF statement";
                                return returnStatus;
                            }
                        }
                        else
                        {
                            returnStatus = Conversions.ToInteger(GetErrorLine());
                            ErrorMessage = "Missing ')' at end of METERF";
                            return returnStatus;
                        }
                    }
                    else
                    {
                        returnStatus = Conversions.ToInteger(GetErrorLine());
                        ErrorMessage = "Missing '(' after METERF";
                        return returnStatus;
                    }

                    locToken = Lex();
                    if (!(locToken == KCRLF) & !(locToken == KCOLON))
                    {
                        returnStatus = Conversions.ToInteger(GetErrorLine());
                        ErrorMessage = "End of line or ':' required after METERF statement";
                        return returnStatus;
                    }

                    GetLine();
                    break;

                // The L1METER, L2METER, U1METER and U2METER assignments emit opcodes 62, 63, 64
                // and 65 in that order.
                case L1METER:
                    locToken = Lex();
                    if (locToken == LPAREN)
                    {
                        statusBuffer = Expr();

                        if (statusBuffer != 0)
                        {
                            returnStatus = statusBuffer;
                            return returnStatus;
                        }

                        locToken = Lex();

                        if (locToken == RPAREN)
                        {
                            locToken = Lex();
                            if (locToken == KASIGN)
                            {
                                statusBuffer = Expr();
                                if (statusBuffer != 0)
                                {
                                    returnStatus = statusBuffer;
                                    return returnStatus;
                                }
                                
                                ProgramCode[TokenIndex] = 62;
                                TokenIndex++;
                            }
                            else
                            {
                                returnStatus = Conversions.ToInteger(GetErrorLine());
                                ErrorMessage = "Need '=' to finish L1METER statement";
                                return returnStatus;
                            }
                        }
                        else
                        {
                            returnStatus = Conversions.ToInteger(GetErrorLine());
                            ErrorMessage = "Missing ')' at end of L1METER";
                            return returnStatus;
                        }
                    }
                    else
                    {
                        returnStatus = Conversions.ToInteger(GetErrorLine());
                        ErrorMessage = "Missing '(' after L1METER";
                        return returnStatus;
                    }

                    locToken = Lex();
                    if (!(locToken == KCRLF) & !(locToken == KCOLON))
                    {
                        returnStatus = Conversions.ToInteger(GetErrorLine());
                        ErrorMessage = "End of line or ':' required after L1METER statement";
                        return returnStatus;
                    }

                    GetLine();
                    break;

                case L2METER:
                    locToken = Lex();
                    if (locToken == LPAREN)
                    {
                        statusBuffer = Expr();

                        if (statusBuffer != 0)
                        {
                            returnStatus = statusBuffer;
                            return returnStatus;
                        }

                        locToken = Lex();

                        if (locToken == RPAREN)
                        {
                            locToken = Lex();
                            if (locToken == KASIGN)
                            {
                                statusBuffer = Expr();
                                if (statusBuffer != 0)
                                {
                                    returnStatus = statusBuffer;
                                    return returnStatus;
                                }
                                
                                ProgramCode[TokenIndex] = 63;
                                TokenIndex++;
                            }
                            else
                            {
                                returnStatus = Conversions.ToInteger(GetErrorLine());
                                ErrorMessage = "Need '=' to finish L2METER statement";
                                return returnStatus;
                            }
                        }
                        else
                        {
                            returnStatus = Conversions.ToInteger(GetErrorLine());
                            ErrorMessage = "Missing ')' at end of L2METER";
                            return returnStatus;
                        }
                    }
                    else
                    {
                        returnStatus = Conversions.ToInteger(GetErrorLine());
                        ErrorMessage = "Missing '(' after L2METER";
                        return returnStatus;
                    }

                    locToken = Lex();
                    if (!(locToken == KCRLF) & !(locToken == KCOLON))
                    {
                        returnStatus = Conversions.ToInteger(GetErrorLine());
                        ErrorMessage = "End of line or ':' required after L2METER statement";
                        return returnStatus;
                    }

                    GetLine();
                    break;

                case U1METER:
                    locToken = Lex();
                    if (locToken == LPAREN)
                    {
                        statusBuffer = Expr();

                        if (statusBuffer != 0)
                        {
                            returnStatus = statusBuffer;
                            return returnStatus;
                        }

                        locToken = Lex();

                        if (locToken == RPAREN)
                        {
                            locToken = Lex();
                            if (locToken == KASIGN)
                            {
                                statusBuffer = Expr();
                                if (statusBuffer != 0)
                                {
                                    returnStatus = statusBuffer;
                                    return returnStatus;
                                }
                                
                                ProgramCode[TokenIndex] = 64;
                                TokenIndex++;
                            }
                            else
                            {
                                returnStatus = Conversions.ToInteger(GetErrorLine());
                                ErrorMessage = "Need '=' to finish U1METER statement";
                                return returnStatus;
                            }
                        }
                        else
                        {
                            returnStatus = Conversions.ToInteger(GetErrorLine());
                            ErrorMessage = "Missing ')' at end of U1METER";
                            return returnStatus;
                        }
                    }
                    else
                    {
                        returnStatus = Conversions.ToInteger(GetErrorLine());
                        ErrorMessage = "Missing '(' after U1METER";
                        return returnStatus;
                    }

                    locToken = Lex();
                    if (!(locToken == KCRLF) & !(locToken == KCOLON))
                    {
                        returnStatus = Conversions.ToInteger(GetErrorLine());
                        ErrorMessage = "End of line or ':' required after U1METER statement";
                        return returnStatus;
                    }

                    GetLine();
                    break;

                case U2METER:
                    locToken = Lex();
                    if (locToken == LPAREN)
                    {
                        statusBuffer = Expr();

                        if (statusBuffer != 0)
                        {
                            returnStatus = statusBuffer;
                            return returnStatus;
                        }

                        locToken = Lex();

                        if (locToken == RPAREN)
                        {
                            locToken = Lex();
                            if (locToken == KASIGN)
                            {
                                statusBuffer = Expr();
                                if (statusBuffer != 0)
                                {
                                    returnStatus = statusBuffer;
                                    return returnStatus;
                                }
                                
                                ProgramCode[TokenIndex] = 65;
                                TokenIndex++;
                            }
                            else
                            {
                                returnStatus = Conversions.ToInteger(GetErrorLine());
                                ErrorMessage = "Need '=' to finish U2METER statement";
                                return returnStatus;
                            }
                        }
                        else
                        {
                            returnStatus = Conversions.ToInteger(GetErrorLine());
                            ErrorMessage = "Missing ')' at end of U2METER";
                            return returnStatus;
                        }
                    }
                    else
                    {
                        returnStatus = Conversions.ToInteger(GetErrorLine());
                        ErrorMessage = "Missing '(' after U2METER";
                        return returnStatus;
                    }

                    locToken = Lex();
                    if (!(locToken == KCRLF) & !(locToken == KCOLON))
                    {
                        returnStatus = Conversions.ToInteger(GetErrorLine());
                        ErrorMessage = "End of line or ':' required after U2METER";
                        return returnStatus;
                    }

                    GetLine();
                    break;

                // A line break or ':' by itself is an empty statement and emits nothing. This is
                // how blank lines and extra line-break tokens are passed over.
                case KCRLF:
                    break;

                case KCOLON:
                    break;

                // ALARM, WARNING and NOTE require a string literal. Each writes its opcode, then
                // each character as one byte, then a 0 terminator, so ALARM "Hi" gives 73, 72,
                // 105, 0. The checked cast throws OverflowException for a character above 255.
                case KALARM:
                    locToken = Lex();
                    if (locToken != KSTRING)
                    {
                        returnStatus = Conversions.ToInteger(GetErrorLine());
                        ErrorMessage = "Missing message after ALARM";
                        return returnStatus;
                    }

                    ProgramCode[TokenIndex] = ALARM;
                    TokenIndex++;

                    for (statusBuffer = 0; statusBuffer < Strings.Len(m_token); statusBuffer += 1)
                    {
                        ProgramCode[TokenIndex] = checked((byte)m_token[statusBuffer]);
                        TokenIndex++;
                    }

                    ProgramCode[TokenIndex] = 0;
                    TokenIndex++;
                    locToken = Lex();

                    if (!(locToken == KCRLF) & !(locToken == KCOLON))
                    {
                        returnStatus = Conversions.ToInteger(GetErrorLine());
                        ErrorMessage = "End of line or ':' required after ALARM";
                        return returnStatus;
                    }

                    GetLine();
                    break;

                // WARNING uses opcode WARN (90) in the same layout as ALARM.
                case KWARN:
                    locToken = Lex();
                    if (locToken != KSTRING)
                    {
                        returnStatus = Conversions.ToInteger(GetErrorLine());
                        ErrorMessage = "Missing message after WARNING";
                        return returnStatus;
                    }

                    ProgramCode[TokenIndex] = WARN;
                    TokenIndex++;

                    for (statusBuffer = 0; statusBuffer < Strings.Len(m_token); statusBuffer += 1)
                    {
                        ProgramCode[TokenIndex] = checked((byte)m_token[statusBuffer]);
                        TokenIndex++;
                    }

                    ProgramCode[TokenIndex] = 0;
                    TokenIndex++;
                    locToken = Lex();

                    if (!(locToken == KCRLF) & !(locToken == KCOLON))
                    {
                        returnStatus = Conversions.ToInteger(GetErrorLine());
                        ErrorMessage = "End of line or ':' required after WARNING";
                        return returnStatus;
                    }

                    GetLine();
                    break;
                // Reached from the keyword note, whose token is KLOG. It writes KLOGOP (94),
                // though its messages call it LOG.
                case KLOG:
                    locToken = Lex();
                    if (locToken != KSTRING)
                    {
                        returnStatus = Conversions.ToInteger(GetErrorLine());
                        ErrorMessage = "Missing message after LOG";
                        return returnStatus;
                    }

                    ProgramCode[TokenIndex] = KLOGOP;
                    TokenIndex++;

                    for (statusBuffer = 0; statusBuffer < Strings.Len(m_token); statusBuffer += 1)
                    {
                        ProgramCode[TokenIndex] = checked((byte)m_token[statusBuffer]);
                        TokenIndex++;
                    }

                    ProgramCode[TokenIndex] = 0;
                    TokenIndex++;
                    locToken = Lex();

                    if (!(locToken == KCRLF) & !(locToken == KCOLON))
                    {
                        returnStatus = Conversions.ToInteger(GetErrorLine());
                        ErrorMessage = "End of line or ':' required after LOG";
                        return returnStatus;
                    }

                    GetLine();
                    break;

                // G(index) = value stores a global with STOREGB (77); both the index and the value
                // are full expressions.
                case KGLOBAL:
                    locToken = Lex();
                    if (locToken == LPAREN)
                    {
                        statusBuffer = Expr();

                        if (statusBuffer != 0)
                        {
                            returnStatus = statusBuffer;
                            return returnStatus;
                        }

                        locToken = Lex();

                        if (locToken == RPAREN)
                        {
                            locToken = Lex();

                            if (locToken == KASIGN)
                            {
                                statusBuffer = Expr();

                                if (statusBuffer != 0)
                                {
                                    returnStatus = statusBuffer;
                                    return returnStatus;
                                }

                                ProgramCode[TokenIndex] = 77;
                                TokenIndex++;
                            }
                            else
                            {
                                returnStatus = Conversions.ToInteger(GetErrorLine());
                                ErrorMessage = "Need '=' to finish global variable assignment";
                                return returnStatus;
                            }
                        }
                        else
                        {
                            returnStatus = Conversions.ToInteger(GetErrorLine());
                            ErrorMessage = "Missing ')' at end of global variable";
                            return returnStatus;
                        }
                    }
                    else
                    {
                        returnStatus = Conversions.ToInteger(GetErrorLine());
                        ErrorMessage = "Missing '(' after global variable";
                        return returnStatus;
                    }

                    locToken = Lex();
                    if (!(locToken == KCRLF) & !(locToken == KCOLON))
                    {
                        returnStatus = Conversions.ToInteger(GetErrorLine());
                        ErrorMessage = "End of line or ':' required after global variable assignement";
                        return returnStatus;
                    }

                    GetLine();
                    break;

                // METERCC(index) = value, finished by STORECAL (79).
                case KCALIB:
                    locToken = Lex();
                    if (locToken == LPAREN)
                    {
                        statusBuffer = Expr();
                        if (statusBuffer != 0)
                        {
                            returnStatus = statusBuffer;
                            return returnStatus;
                        }

                        locToken = Lex();

                        if (locToken == RPAREN)
                        {
                            locToken = Lex();
                            if (locToken == KASIGN)
                            {
                                statusBuffer = Expr();
                                if (statusBuffer != 0)
                                {
                                    returnStatus = statusBuffer;
                                    return returnStatus;
                                }

                                ProgramCode[TokenIndex] = 79;
                                TokenIndex++;
                            }
                            else
                            {
                                returnStatus = Conversions.ToInteger(GetErrorLine());
                                ErrorMessage = "Need '=' to finish METERCC statement";
                                return returnStatus;
                            }
                        }
                        else
                        {
                            returnStatus = Conversions.ToInteger(GetErrorLine());
                            ErrorMessage = "Missing ')' at end of METERCC";
                            return returnStatus;
                        }
                    }
                    else
                    {
                        returnStatus = Conversions.ToInteger(GetErrorLine());
                        ErrorMessage = "Missing '(' after METERCC";
                        return returnStatus;
                    }

                    locToken = Lex();

                    if (!(locToken == KCRLF) && !(locToken == KCOLON))
                    {
                        returnStatus = Conversions.ToInteger(GetErrorLine());
                        ErrorMessage = "End of line or ':' required after METERCC";
                        return returnStatus;
                    }

                    GetLine();
                    break;
            }
            // Reached after every case that completes, and also for tokens with no case, which
            // were consumed without any code.
            returnStatus = 0;
            return returnStatus;
        }

        /// <summary>
        /// Exchanges the two top entries of the address stack. It needs at least two entries, which
        /// WHILE guarantees by pushing twice before calling it.
        /// </summary>
        private void SwapStack()
        {
            int @add = m_addStack[m_stackIndex - 1];

            checked
            {
                m_addStack[m_stackIndex - 1] = m_addStack[m_stackIndex - 2];
            }
            m_addStack[m_stackIndex - 2] = @add;
        }

        /// <summary>
        /// Parses products from Cond joined by + or -, left to right, and emits ADD (51) or MSUB
        /// (52) after each right operand. "a - b - c" gives code(a), code(b), MSUB, code(c), MSUB,
        /// which is (a-b)-c. The status is returned boxed as object, and Expr converts it back to
        /// int.
        /// </summary>
        private object Term()
        {
            object returnStatus;

            int StatusInt = Cond();
            if (StatusInt != 0)
            {
                returnStatus = StatusInt;
                return returnStatus;
            }

            int locToken = Lex();

            // Here '-' is only the binary operator. A leading minus is taken by Factor, which
            // accepts it only before a literal.
            while (locToken == KPLUS | locToken == KMINUS)
            {
                switch (locToken)
                {
                    case KPLUS:
                        StatusInt = Cond();
                        if (StatusInt != 0)
                        {
                            returnStatus = StatusInt;
                            return returnStatus;
                        }
                        ProgramCode[TokenIndex] = 51;
                        TokenIndex++;
                        break;
                    case KMINUS:
                        StatusInt = Cond();
                        if (StatusInt != 0)
                        {
                            returnStatus = StatusInt;
                            return returnStatus;
                        }
                        ProgramCode[TokenIndex] = 52;
                        TokenIndex++;
                        break;
                }
                locToken = Lex();
            }
            // Hands back the token that is neither + nor - for Expr to examine.
            UnLex(locToken);
            returnStatus = 0;
        
            return returnStatus;
        }

        /// <summary>
        /// Pushes back one token code together with its text, and Lex returns both on its next
        /// call. Only one token fits, and every caller here calls Lex again before any further
        /// UnLex.
        /// </summary>
        private void UnLex(int tokenValue)
        {
            m_tokenInBuffer = 1;
            TokenBuffer = m_token;
            m_lexBuffer = tokenValue;
        }

        /// <summary>
        /// Allocates the 5121-byte code buffer and resets the compiler state. SetFileBuffer and
        /// Program still have to be called before anything is compiled.
        /// </summary>
        public Compiler()
        {
            ProgramCode = new byte[(5120 + 1)];
            InitCompiler();
        }
    }
}

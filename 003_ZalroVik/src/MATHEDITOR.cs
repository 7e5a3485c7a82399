/*
 * Evaluates math channel equations with a recursive-descent parser and offers a touch dialog to
 * edit and test them. ParseResult runs a Parser over the text. The parser's methods call one
 * another from lowest to highest precedence (Or, And, Compare, Sum, Product, Power, Unary,
 * Primary), each consuming operators at the shared position P and returning a double. Primary
 * resolves names through Variable, which reads the static device values or searches the source
 * groups, and records each value in the shared list. Any parse or lookup failure is thrown, and
 * ParseResult turns it into OK = false, which the editor's TEST button shows.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;

namespace ZalroVik
{
    /// <summary>
    /// The equations of the math channels: their editor and their evaluation.
    /// An equation is built from numbers, + - * / ^, brackets ( ), the comparisons &lt; &gt; &lt;= &gt;= = &lt;&gt;
    /// and the logic operators &amp; | ! (true is 1, false 0), and variables: the name of a source,
    /// written as it is or in square brackets ([TANK 1]), or CORETEMP, MODULETEMP and MEMLOAD for
    /// the device's core and module temperatures and memory load.
    /// Example: (AIN_S1C1 + AIN_S1C2) / 2, or [TANK 1] &gt; 80 &amp; !DIN_S2C1.
    /// </summary>
    public class MATHEDITOR : Form
    {
        /// <summary>
        /// Read by Variable for CORETEMP, MODULETEMP and MEMLOAD, so an evaluation uses whatever
        /// values these hold at that moment.
        /// </summary>
        public static int CoreTemp = 0;
        public static int ModuleTemp = 0;
        public static MEMORYSTATUS MemInfo;

        #region Evaluation

        /// <summary>
        /// ParseResult builds a new parser for each evaluation, since the read position only moves
        /// forward.
        /// </summary>
        private class Parser
        {
            string S;
            /// <summary>
            /// Index of the next unread character; every method advances it and none moves it back.
            /// </summary>
            int P;
            public List<double> Values;

            public Parser(string Equation, List<double> V)
            {
                S = Equation;
                Values = V;
            }

            /// <summary>
            /// Parses the whole text starting at the lowest precedence. Text left over after a
            /// complete expression, such as the second comparison in 1 &lt; 2 &lt; 3, throws with
            /// the rest of the text.
            /// </summary>
            public double Run()
            {
                double R = Or();
                Space();
                if (P < S.Length) throw new FormatException(S.Substring(P));
                return R;
            }

            void Space() { while (P < S.Length && char.IsWhiteSpace(S[P])) P++; }

            /// <summary>
            /// Skips blanks, then consumes Op only if the text at P starts with it exactly; on no
            /// match P stays just after the skipped blanks.
            /// </summary>
            bool Take(string Op)
            {
                Space();
                if (string.CompareOrdinal(S, P, Op, 0, Op.Length) != 0) return false;
                P += Op.Length;
                return true;
            }

            /// <summary>
            /// Operands of | are And results, so a | b &amp; c means a | (b &amp; c); any nonzero
            /// counts as true and the result is 1 or 0. Both sides are always parsed, because the
            /// text must be consumed even when the left side already decides the result.
            /// </summary>
            double Or()
            {
                double L = And();
                while (Take("|")) { double R = And(); L = (L != 0 || R != 0) ? 1 : 0; }
                return L;
            }

            double And()
            {
                double L = Compare();
                while (Take("&")) { double R = Compare(); L = (L != 0 && R != 0) ? 1 : 0; }
                return L;
            }

            /// <summary>
            /// At most one comparison is taken per level: after one operator the result is
            /// returned, so a chain is left for Run to reject.
            /// </summary>
            double Compare()
            {
                double L = Sum();
                // Two-character operators are tried before < and >, otherwise <= would be read as
                // < followed by an operand starting with =, which Primary rejects.
                if (Take("<=")) return L <= Sum() ? 1 : 0;
                if (Take(">=")) return L >= Sum() ? 1 : 0;
                if (Take("<>")) return L != Sum() ? 1 : 0;
                if (Take("<")) return L < Sum() ? 1 : 0;
                if (Take(">")) return L > Sum() ? 1 : 0;
                if (Take("=")) return L == Sum() ? 1 : 0;
                return L;
            }

            /// <summary>
            /// Left-associative: 10 - 4 - 3 folds as (10 - 4) - 3 = 3. A minus right after an
            /// operator is a sign handled by Unary, so 3 - -2 gives 5.
            /// </summary>
            double Sum()
            {
                double L = Product();
                while (true)
                {
                    if (Take("+")) L += Product();
                    else if (Take("-")) L -= Product();
                    else return L;
                }
            }

            /// <summary>
            /// Folds * and / left to right in the same way; a zero divisor throws instead of
            /// producing an infinity, so x / 0 makes the equation invalid.
            /// </summary>
            double Product()
            {
                double L = Power();
                while (true)
                {
                    if (Take("*")) L *= Power();
                    else if (Take("/"))
                    {
                        double R = Power();
                        if (R == 0) throw new DivideByZeroException();
                        L /= R;
                    }
                    else return L;
                }
            }

            /// <summary>
            /// Right-associative through the recursive call, so 2 ^ 3 ^ 2 is 2 ^ 9 = 512. The left
            /// operand comes from Unary, so a sign binds tighter: -2 ^ 2 is (-2) ^ 2 = 4.
            /// </summary>
            double Power()
            {
                double L = Unary();
                if (Take("^")) return Math.Pow(L, Power());
                return L;
            }

            /// <summary>
            /// Prefix - negates, and prefix ! turns zero into 1 and anything else into 0. Both
            /// recurse, so --x and !!x are accepted.
            /// </summary>
            double Unary()
            {
                if (Take("-")) return -Unary();
                if (Take("!")) return Unary() == 0 ? 1 : 0;
                return Primary();
            }

            double Primary()
            {
                Space();
                // A bracket restarts at Or, so any expression may be nested; a missing ) throws.
                if (Take("("))
                {
                    double R = Or();
                    if (!Take(")")) throw new FormatException(")");
                    return R;
                }
                // Numbers are runs of digits and dots, read with the invariant culture so the dot
                // is always the decimal point. There is no exponent form, and a run such as 1.2.3
                // fails in double.Parse.
                if (P < S.Length && (char.IsDigit(S[P]) || S[P] == '.'))
                {
                    int Start = P;
                    while (P < S.Length && (char.IsDigit(S[P]) || S[P] == '.')) P++;
                    return double.Parse(S.Substring(Start, P - Start), CultureInfo.InvariantCulture);
                }
                string Name;
                // A bracketed name runs to the next ], so it may hold spaces; the name is trimmed
                // before lookup.
                if (Take("["))
                {
                    int End = S.IndexOf(']', P);
                    if (End < 0) throw new FormatException("]");
                    Name = S.Substring(P, End - P);
                    P = End + 1;
                }
                else
                {
                    // Bare names are letters, digits and underscores; an empty name here means an
                    // unexpected character, reported with the rest of the text.
                    int Start = P;
                    while (P < S.Length && (char.IsLetterOrDigit(S[P]) || S[P] == '_')) P++;
                    if (P == Start) throw new FormatException(S.Substring(P));
                    Name = S.Substring(Start, P - Start);
                }
                double V = Variable(Name.Trim());
                // Every occurrence is recorded in order, so a variable used twice appears twice in
                // Values.
                Values.Add(V);
                return V;
            }
        }

        /// <summary>
        /// The value of a variable: a device value or the PV of the source with that name.
        /// </summary>
        private static double Variable(string Name)
        {
            // Device values are matched first and case-insensitively, so these three names take
            // precedence over any source with the same name.
            switch (Name.ToUpperInvariant())
            {
                case "CORETEMP": return CoreTemp;
                case "MODULETEMP": return ModuleTemp;
                case "MEMLOAD": return MemInfo.dwMemoryLoad;
            }
            // Every group is then searched in array order, and the first source whose name
            // matches, ignoring case, gives its PV.
            TSourceGroup[,] SG = TSourceManager.SourceGroups;
            if (SG != null)
            {
                foreach (TSourceGroup G in SG)
                {
                    if (G == null || G.Sources == null) continue;
                    foreach (TSource T in G.Sources)
                        if (T != null && string.Compare(T.Name, Name, true) == 0) return T.PV;
                }
            }
            // An unknown name throws, and ParseResult reports it as an invalid equation.
            throw new ArgumentException(Name);
        }

        /// <summary>
        /// Evaluates Equation. Values is cleared and receives the value of each variable in the
        /// order they appear. OK is false, and the result 0, when the equation cannot be read,
        /// names an unknown variable or divides by zero.
        /// </summary>
        public static double ParseResult(string Equation, ref List<double> Values, ref bool OK)
        {
            // Values is created when null and always emptied first. After a failure it holds the
            // values read before the error.
            if (Values == null) Values = new List<double>();
            Values.Clear();
            try
            {
                // A null equation becomes empty text, which Primary rejects.
                double R = new Parser(Equation ?? "", Values).Run();
                // NaN and infinities count as failures and give 0, for example 0 ^ -1 (infinity)
                // or -4 ^ 0.5 (NaN).
                OK = !double.IsNaN(R) && !double.IsInfinity(R);
                return OK ? R : 0;
            }
            catch (Exception)
            {
                OK = false;
                return 0;
            }
        }

        #endregion

        #region Editor

        private TextBox textEquation;
        private Label lblResult;
        /// <summary>
        /// Set only by OK; closing the dialog any other way keeps the equation that was passed in.
        /// </summary>
        private bool Accepted;

        public MATHEDITOR(string Equation)
        {
            // The text box starts with the given equation. Edit reads it back only after the
            // dialog has closed.
            TouchForm.Setup(this, TUtils.Lang("EŞİTLİK", "EQUATION"), 600, 240);
            textEquation = new TextBox();
            textEquation.Font = new Font("Arial", 16F, FontStyle.Regular);
            textEquation.SetBounds(10, 10, 580, 35);
            textEquation.Text = Equation;
            lblResult = new Label();
            lblResult.Font = TouchForm.KeyFont;
            lblResult.SetBounds(10, 115, 580, 60);
            Controls.Add(textEquation);
            Controls.Add(lblResult);
            TouchForm.AddButton(this, TUtils.Lang("DÜZENLE", "EDIT"), 10, 55, 140, 50, Edit_Click);
            TouchForm.AddButton(this, TUtils.Lang("KAYNAK", "SOURCE"), 155, 55, 140, 50, Source_Click);
            TouchForm.AddButton(this, TUtils.Lang("DENE", "TEST"), 300, 55, 140, 50, Test_Click);
            TouchForm.AddButton(this, TUtils.Lang("İPTAL", "CANCEL"), 300, 185, 140, 45, Cancel_Click);
            TouchForm.AddButton(this, "OK", 450, 185, 140, 45, Ok_Click);
        }

        private void Edit_Click(object sender, EventArgs e)
        {
            // Opens the on-screen keyboard on the current text and replaces the text with what
            // comes back.
            textEquation.Text = Keyboard.ShowKeyboard(textEquation.Text, Keyboard.KeyboardType.Standard, 200, 0, 0, 0, '\0');
        }

        /// <summary>
        /// Appends the name of a chosen source to the equation.
        /// </summary>
        private void Source_Click(object sender, EventArgs e)
        {
            ESource S = new ESource();
            // Any source may be picked. Its name is added only when the choice names an existing
            // source, and it is wrapped in brackets so names with spaces still parse.
            SOURCESELECT.SelectSource(S, TDAType.srcDAANY, TIOType.srcIOANY, TRecordStatus.recANY);
            if (TSourceManager.IsSourceExists(S))
                textEquation.Text += "[" + TSourceManager.Name(S) + "]";
        }

        private void Test_Click(object sender, EventArgs e)
        {
            List<double> Values = new List<double>();
            bool OK = false;
            double R = ParseResult(textEquation.Text, ref Values, ref OK);
            // Evaluates with the live values of the moment; an invalid equation shows a message
            // instead of a number.
            lblResult.Text = OK ? "= " + R.ToString() : TUtils.Lang("HATALI EŞİTLİK", "INVALID EQUATION");
        }

        private void Ok_Click(object sender, EventArgs e)
        {
            Accepted = true;
            Close();
        }

        private void Cancel_Click(object sender, EventArgs e)
        {
            Close();
        }

        /// <summary>
        /// The edited equation, or Equation when cancelled.
        /// </summary>
        public static string Edit(string Equation)
        {
            using (MATHEDITOR F = new MATHEDITOR(Equation))
            {
                F.ShowDialog();
                // Accepted text is trimmed. The text is read before the using block disposes the
                // form.
                return F.Accepted ? F.textEquation.Text.Trim() : Equation;
            }
        }

        #endregion
    }
}

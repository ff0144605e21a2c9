/*
 * Declares delegate types for evaluation callbacks and for notifications that a glossary maximum
 * count changed.
 */
using System.Windows.Forms;
using JamaicanInterfaces;



namespace 対訳ファイラー {
    public delegate void EvaluationCallBackHandler(EvaluationEventArgs e);

    public delegate void Max用語集CountChangedHandler();

}

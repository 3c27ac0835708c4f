#pragma warning disable 1591

namespace EvaluatorLibrary
{
    /// <summary>
    /// Each symbol in a parsed expression carries one of these kinds; Error marks a symbol that
    /// could not be classified or evaluated.
    /// </summary>
    public enum enumSymbolType
    {
        Variable,       // A variable or constant
        Value,          // A value (single integer for now)
        UnaryOperator,  // A unary operator
        Operator,       // A regular operator
        Function,       // A function
        Result, // The end of a calculation result
        Bracket,    // An opening or closing bracket
        Comma,          // A comma (function argument separator)
        Error
    }

    /// <summary>
    /// The delegate to use when evaluating functions
    /// </summary>
    /// <param name="name">The name of the function to evaluate</param>
    /// <param name="args">The array of arguments to evaluate</param>
    /// <returns>The value the function evaluated to. Return null if unknown function (or function failed)</returns>
    public delegate structSymbol	EvaluateFunctionDelegate(
        string name, params object[] args);
};

class SymbolTables
{
	/// <summary>
	/// Shared by every evaluator instance since the fields are static; Hashtable is not generic, so
	/// keys and values come back as object and need casting.
	/// </summary>
	internal static System.Collections.Hashtable Functions, Variables, Constants, Operators, Errors;
}

#pragma warning restore 1591

using System;
using EvaluatorLibrary;

// Example: a caller hands the library its function-evaluation delegate and prints the symbol it returns.
class Program
{
    static structSymbol Evaluate(string name, params object[] args)
    {
        structSymbol symbol = new structSymbol();
        symbol.m_szName = name;
        symbol.m_Type = enumSymbolType.Value;
        foreach (object arg in args)
            symbol.m_dValue += Convert.ToDouble(arg);
        return symbol;
    }

    static void Main(string[] args)
    {
        EvaluateFunctionDelegate evaluate = Evaluate;
        structSymbol result = evaluate("sum", 1, 2.5, 3);
        Console.WriteLine("{0} = {1} ({2})", result, result.m_dValue, result.m_Type);
    }
}

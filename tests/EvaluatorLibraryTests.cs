/*
 * Builds a symbol through an evaluator delegate and checks that its text is its name alone, and
 * that a default symbol, whose name is unset, gives null text.
 */
using EvaluatorLibrary;
using Xunit;

public class EvaluatorLibraryTests
{
    [Fact]
    public void SymbolTextIsItsNameAlone()
    {
        EvaluateFunctionDelegate evaluate = (name, args) =>
        {
            structSymbol s = new structSymbol();
            s.m_szName = name;
            s.m_dValue = (double)args[0];
            s.m_Type = enumSymbolType.Value;
            return s;
        };
        structSymbol symbol = evaluate("max", 42.0);
        Assert.Equal("max", symbol.ToString());
        Assert.Null(new structSymbol().ToString());
    }
}

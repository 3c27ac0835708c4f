/*
 * Holds a symbol's name, numeric value and type; its string form is only the name.
 */
using EvaluatorLibrary;
namespace EvaluatorLibrary
{
    public struct structSymbol
    {
        public string m_szName;
        public double m_dValue;
        public enumSymbolType m_Type;

        public override string ToString()
        {
            return m_szName;
        }
    }
}

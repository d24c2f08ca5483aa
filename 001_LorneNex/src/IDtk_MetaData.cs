/*
 * A metadata entry with a title, category, units and a string value. The Is* predicates tell its
 * kind. Formulas come back through out parameters, and one overload also returns the title and
 * result type.
 */
namespace LorneNex
{
	public interface IDtk_MetaData : IPInvokeWrapper, System.IDisposable {
		string GetCategory();
		string GetDtkType();
		string GetFormula(out string outEstimatedValue);
		void GetFormula(out string outFormula, out string outEstimatedValue, out string outTitle, out string outResultType);
		string GetTitle();
		string GetUnits();
		string GetValue();
		bool IsBoolean();
		bool IsDate();
		bool IsFormula();
		bool IsInteger();
		bool IsNull();
		bool IsReal();
		bool IsReference();
		bool IsString();
	}
}

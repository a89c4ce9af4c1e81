/*
 * Declares a callback type that receives a Sample, and the enumeration of built-in samples that
 * ends with an EOF member.
 */
#region Using Directives

using System.ComponentModel;
using System.Windows.Forms;

#endregion

internal delegate void SampleClickEvent(Sample sample);
internal enum Sample
{
	AbstractMethods,
	CPlus11,
	ClassicArrays,
	ClassicIndexers,
	ClassicOperators,
	ClassicProperties,
	ConstructorsAndDestructors,
	DefaultParameterValues,
	DefinesSample,
	ExplicitInterfaceMethods,
	Inheritance,
	TypeDefSamples,
	VariableParams,
	Arrays2003,
	Interfaces2003,
	Operators2003,
	PropertiesAndIndexers2003,
	CLIArrays,
	CLIEventsAndDelegates,
	CLIExplicitEvents,
	CLIGenericClasses,
	CLIGenericMethods,
	CLIInterfaces,
	CLIOperators,
	CLIPropertiesAndIndexers,
	/// <summary>
	/// EOF is last, so its value, 25, equals the number of samples listed before it. Adding a
	/// sample above it raises that number.
	/// </summary>
	EOF
}

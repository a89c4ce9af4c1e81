/*
 * Declares eight internal enumerations: data types, unsigned kinds, type kinds, lookup categories,
 * scopes, member categories, inheritance access and operator mappings.
 */
#region Using Directives

using System;

#endregion

#region enumerated types
internal enum DataType
{
	/// <summary>
	/// None is first and so is the zero default. The type names that follow are numbered from one
	/// in the order listed.
	/// </summary>
	None,
	Int, Long, Short, Byte, SByte, Double, Float, Decimal, Char,
	String, Boolean,
	Date, Object, UnsignedInt, UnsignedLong, UnsignedShort,
	IntPtr, UIntPtr
}
internal enum UnsignedKind
{
	NotApplicable, UnsignedByte, UnsignedShort, UnsignedInt, UnsignedLong
}
internal enum TypeKind
{
	/// <summary>
	/// None is last here, so the zero default is ClassType, and an unassigned TypeKind reads as
	/// ClassType rather than None.
	/// </summary>
	ClassType, StructType, InterfaceType, EnumType, None
}
internal enum LookupCategory
{
	Types, Members, BaseClassMembers
}
internal enum Scope
{
	Local, ClassLevel, Global
}
internal enum MemberCategory
{
	None, Fields, Methods, Properties
}
internal enum InheritanceAccess
{
	NotApplicable, PrivateInheritance, PublicInheritance, ProtectedInheritance
}
// convert operation mappings
internal enum OperatorMapping {
	/// <summary>
	/// Values are numbered in the order listed, with OpAddition at zero. Inserting an entry changes
	/// the number of every later entry, which matters wherever these numbers are stored or
	/// compared.
	/// </summary>
	OpAddition, OpBitwiseAnd, OpBitwiseOr, OpLogicalAnd, OpLogicalOr, OpIndirection, OpDereference,
	OpAdditionAssignment, OpSubtractionAssignment, OpMultiplyAssignment, OpDivisionAssignment,
	OpExclusiveOrAssignment, OpModulusAssignment, OpBitwiseAndAssignment, OpBitWiseOrAssignment,
	OpLeftShiftAssignment, OpRightShiftAssignment, OpDecrement, OpDivision, OpEquality,
	OpExclusiveOr, OpGreaterThan, OpGreaterThanOrEqual, OpIncrement, OpInequality,
	OpLeftShift, OpLessThan, OpLessThanOrEqual, OpLogicalNot, OpModulus,
    OpMultiply, OpOnesComplement, OpRightShift, OpSubtraction, OpUnaryNegation, OpUnaryPlus,
    /// <summary>
    /// OpNotConverted is the final member and comes after every operator entry.
    /// </summary>
    OpNotConverted
}
#endregion

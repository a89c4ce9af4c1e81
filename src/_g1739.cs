// Holds the encoded message strings; they are decoded once when the class is first used.

static class _g1739
{
	/// <summary>
	/// Static constructor. C# runs it once, before the first use of any member of this class, and
	/// runs the field initializers below before this body, so each field already holds its literal
	/// when Decrypt reads it. If any call here throws, the runtime wraps the error in a
	/// TypeInitializationException and every later access to the class fails the same way.
	/// DebuggerHidden stops the debugger from stepping into this body.
	/// </summary>
	[System.Diagnostics.DebuggerHidden]
	static _g1739()
	{
		// Initialize is called with a value taken from _g19 before any Decrypt call. The Decrypt
		// calls below come after it, so it must stay first in the sequence.
		StringEncryption.Initialize(_g19._g24);
		// Each line replaces a readonly field with what Decrypt returns for that field's own
		// literal. A static readonly field can be assigned only in its initializer or in this
		// constructor, so this is the one place the swap can happen. A field added to the class
		// but left out of this list keeps its raw literal.
		_g1740 = StringEncryption.Decrypt(_g1740);
		_g1741 = StringEncryption.Decrypt(_g1741);
		_g1742 = StringEncryption.Decrypt(_g1742);
		_g1743 = StringEncryption.Decrypt(_g1743);
		_g1744 = StringEncryption.Decrypt(_g1744);
		_g1745 = StringEncryption.Decrypt(_g1745);
		_g1746 = StringEncryption.Decrypt(_g1746);
		_g1747 = StringEncryption.Decrypt(_g1747);
		_g1748 = StringEncryption.Decrypt(_g1748);
		_g1749 = StringEncryption.Decrypt(_g1749);
		_g1750 = StringEncryption.Decrypt(_g1750);
		_g1751 = StringEncryption.Decrypt(_g1751);
		_g1752 = StringEncryption.Decrypt(_g1752);
		_g1753 = StringEncryption.Decrypt(_g1753);
		_g1754 = StringEncryption.Decrypt(_g1754);
		_g1755 = StringEncryption.Decrypt(_g1755);
		_g1756 = StringEncryption.Decrypt(_g1756);
		_g1757 = StringEncryption.Decrypt(_g1757);
		_g1758 = StringEncryption.Decrypt(_g1758);
		_g1759 = StringEncryption.Decrypt(_g1759);
		_g1760 = StringEncryption.Decrypt(_g1760);
		_g1761 = StringEncryption.Decrypt(_g1761);
		_g1762 = StringEncryption.Decrypt(_g1762);
		_g1763 = StringEncryption.Decrypt(_g1763);
		// Here _g1765 is handled just before _g1764, the one break from numeric order in the list.
		// Each of these lines reads and assigns only its own field.
		_g1765 = StringEncryption.Decrypt(_g1765);
		_g1764 = StringEncryption.Decrypt(_g1764);
		_g1766 = StringEncryption.Decrypt(_g1766);
		_g1767 = StringEncryption.Decrypt(_g1767);
		_g1768 = StringEncryption.Decrypt(_g1768);
		_g1769 = StringEncryption.Decrypt(_g1769);
		_g1770 = StringEncryption.Decrypt(_g1770);
		_g1771 = StringEncryption.Decrypt(_g1771);
		_g1772 = StringEncryption.Decrypt(_g1772);
		_g1773 = StringEncryption.Decrypt(_g1773);
		_g1774 = StringEncryption.Decrypt(_g1774);
		_g1775 = StringEncryption.Decrypt(_g1775);
		_g1776 = StringEncryption.Decrypt(_g1776);
		_g1777 = StringEncryption.Decrypt(_g1777);
		_g1778 = StringEncryption.Decrypt(_g1778);
		_g1779 = StringEncryption.Decrypt(_g1779);
		_g1780 = StringEncryption.Decrypt(_g1780);
		_g1781 = StringEncryption.Decrypt(_g1781);
		_g1782 = StringEncryption.Decrypt(_g1782);
		_g1783 = StringEncryption.Decrypt(_g1783);
		_g1784 = StringEncryption.Decrypt(_g1784);
		_g1785 = StringEncryption.Decrypt(_g1785);
		_g1786 = StringEncryption.Decrypt(_g1786);
		_g1787 = StringEncryption.Decrypt(_g1787);
		_g1788 = StringEncryption.Decrypt(_g1788);
		_g1789 = StringEncryption.Decrypt(_g1789);
		_g1790 = StringEncryption.Decrypt(_g1790);
		_g1791 = StringEncryption.Decrypt(_g1791);
		_g1792 = StringEncryption.Decrypt(_g1792);
		_g1793 = StringEncryption.Decrypt(_g1793);
		_g1794 = StringEncryption.Decrypt(_g1794);
		_g1795 = StringEncryption.Decrypt(_g1795);
		_g1796 = StringEncryption.Decrypt(_g1796);
		_g1797 = StringEncryption.Decrypt(_g1797);
		_g1798 = StringEncryption.Decrypt(_g1798);
		_g1799 = StringEncryption.Decrypt(_g1799);
		_g1800 = StringEncryption.Decrypt(_g1800);
		_g1801 = StringEncryption.Decrypt(_g1801);
		_g1802 = StringEncryption.Decrypt(_g1802);
		_g1803 = StringEncryption.Decrypt(_g1803);
		_g1804 = StringEncryption.Decrypt(_g1804);
		_g1805 = StringEncryption.Decrypt(_g1805);
		_g1806 = StringEncryption.Decrypt(_g1806);
		_g1807 = StringEncryption.Decrypt(_g1807);
		_g1808 = StringEncryption.Decrypt(_g1808);
		_g1809 = StringEncryption.Decrypt(_g1809);
		_g1810 = StringEncryption.Decrypt(_g1810);
		_g1811 = StringEncryption.Decrypt(_g1811);
		_g1812 = StringEncryption.Decrypt(_g1812);
		_g1813 = StringEncryption.Decrypt(_g1813);
		// ClearEncryption runs only after every field has been passed through Decrypt. This closes
		// the sequence that Initialize opened, so any Decrypt call moved below this line would run
		// after the clear.
		StringEncryption.ClearEncryption();
		// The decoded _g1813 must be exactly 5 characters long and _g1811 exactly 4. If either
		// differs, ShowError receives two WarningHelper messages joined as "first. second. ". The
		// constructor still finishes afterwards. A null result from Decrypt for either field would
		// make Length throw instead, which fails the whole type initialization.
		if (_g1813.Length != 5 || _g1811.Length != 4) WarningHelper.ShowError(WarningHelper.EncodedMessage7 + ". " + WarningHelper.EncodedMessage5 + ". ");
	}
	/// <summary>
	/// These initializer literals are the raw input to Decrypt, not readable text. Once the static
	/// constructor has finished, each field holds Decrypt's result instead, so no other code in the
	/// program can observe these literals through the field.
	/// </summary>
	internal static readonly string _g1740 = "myXU1aiU2bjm8018JcRuPA==";
	internal static readonly string _g1741 = "k4ZvaEQ8nVOK21GZWqi3ng==";
	internal static readonly string _g1742 = "rHEceCA05V/sxRBJUNHTXg==";
	internal static readonly string _g1743 = "oF5v5U4niZ7hQzoTbIk7Lw==";
	internal static readonly string _g1744 = "nfEydx+oHEk+d0QnJn1UrQ==";
	internal static readonly string _g1745 = "a7fohzs53qtz8GllJjdPtw==";
	internal static readonly string _g1746 = "EhjNiFxNBjEOUZbqjjemwQ==";
	internal static readonly string _g1747 = "F+mSfgRKLN9z3wdhmdTk0Q==";
	internal static readonly string _g1748 = "KIxeprrGCxCOrh1H0Gyhtg==";
	internal static readonly string _g1749 = "FZakKGUA4JND3EkLLe3uQA==";
	internal static readonly string _g1750 = "0vcgi7yNbbRZTGWF2sXT8w==";
	internal static readonly string _g1751 = "eTjHMPIOTBJbQ0VEiKIFrA==";
	internal static readonly string _g1752 = "bICaZOMM94/43brWel+81g==";
	internal static readonly string _g1753 = "3qkcM4f9HoVm32s17aVRhg==";
	internal static readonly string _g1754 = "cWvay17H02MjJ8RIJGM3+w==";
	internal static readonly string _g1755 = "aWGM9YPLn0FTgU+OgcX25Q==";
	internal static readonly string _g1756 = "80NyUT3MWNUwXRWepZnlaQ==";
	internal static readonly string _g1757 = "gtCIdSTRKmH0E/ZQII3CUQ==";
	internal static readonly string _g1758 = "KEWUt/vfojMT+DgnDwhnCw==";
	internal static readonly string _g1759 = "fiWt6C/qmkTqejYBkbBbAw==";
	internal static readonly string _g1760 = "QYC8rISlI5n1YWE9WqnClw==";
	internal static readonly string _g1761 = "LrP/Q4a2r+7D18B6vDEELg==";
	internal static readonly string _g1762 = "GlgIusytPwlvUsMUwvuxBQ==";
	internal static readonly string _g1763 = "LHSaAE339YrKkO20lFV/Mg==";
	internal static readonly string _g1764 = "8aOHljkU3gufH6OFNmtkng==";
	internal static readonly string _g1765 = "sGytHolL5yWjzf16nwpP5Q==";
	internal static readonly string _g1766 = "OXC3nLde8+dFu3CIkyUgoA==";
	internal static readonly string _g1767 = "TB0hS4doN/i/2In3gmimwQ==";
	internal static readonly string _g1768 = "MSk/4TWxaodM+uusH8dwvw==";
	internal static readonly string _g1769 = "LIK5kzh83Dbz+BrKwCM5Fg==";
	internal static readonly string _g1770 = "E3hHDWIGCovtnWCP7qJj5Q==";
	internal static readonly string _g1771 = "J0S7irb4p2xUihEr8nnsKA==";
	internal static readonly string _g1772 = "vFbFrHdIBKHWZtNUCJUFog==";
	internal static readonly string _g1773 = "L4sgU2yJ6GTMaTlNz9zj9A==";
	internal static readonly string _g1774 = "1Yb6hQtCOiO41IWRdo6Frw==";
	internal static readonly string _g1775 = "/bX0j80PX5wgPrEkKZ6isw==";
	internal static readonly string _g1776 = "uzWsdbue3Vdpyc2/12VjRg==";
	internal static readonly string _g1777 = "kHxMKHCrOPhxSNUcggGeUQ==";
	internal static readonly string _g1778 = "MMtKVAKpaj3gSy2htEeSTw==";
	internal static readonly string _g1779 = "zIrnuWdWdDz+LFfPJXj0Pg==";
	internal static readonly string _g1780 = "V4IlZs+NMhLbbH9J5Hh9RQ==";
	internal static readonly string _g1781 = "QoGRlGLXo/VxVd5e0yIfeA==";
	internal static readonly string _g1782 = "TsZqaznmt2PdhtoVhfHm+g==";
	internal static readonly string _g1783 = "JbK4OPoHcMN3IWJT8Cfkdw==";
	internal static readonly string _g1784 = "ovs04fVptnNsVxbtx+T6vA==";
	internal static readonly string _g1785 = "Ja3RtV1lATs/Yzde7pOpgQ==";
	internal static readonly string _g1786 = "pWHl9Vjq8apynnqDOm7alg==";
	internal static readonly string _g1787 = "S+eq9ltr7CSkfOJQGPFSgA==";
	internal static readonly string _g1788 = "wY25eNLnCWuqD7JDzaoOuw==";
	internal static readonly string _g1789 = "ls1l9Xlkjvz/zlp4d3UrWw==";
	internal static readonly string _g1790 = "szhA0XmdkHr8LAMXue4+Kw==";
	internal static readonly string _g1791 = "jb1Nh8FCLo0wOi8qqp9Mcw==";
	internal static readonly string _g1792 = "cWPWkDvWEUC7HJoZ7q7LmA==";
	/// <summary>
	/// This literal is 44 characters long, while every other field literal in the class is 24.
	/// </summary>
	internal static readonly string _g1793 = "VE8esL4bko8NjMbc40HphwGGtieS2Y0iNqoJ0zCaZ/8=";
	internal static readonly string _g1794 = "4RVHCmBcU3KsHjDjf3jpIg==";
	internal static readonly string _g1795 = "pFY48ot/dRkItS4MSRBnzw==";
	internal static readonly string _g1796 = "SZAkc02Q2k4M/EoQTbIbwA==";
	internal static readonly string _g1797 = "16xgHBAL8JYjhoX4DPexnQ==";
	internal static readonly string _g1798 = "OhxYMWr9mpq5G7oWKXe0ag==";
	internal static readonly string _g1799 = "O2sUDmdm0Wx5BcT2Vhqy7Q==";
	internal static readonly string _g1800 = "B96k+O3sJfAcZ629yhR8CA==";
	internal static readonly string _g1801 = "VEvr4NxTe/Uzlvmz3xQ2nQ==";
	internal static readonly string _g1802 = "DegBp5lQw0lZdk+sjivsVA==";
	internal static readonly string _g1803 = "4yFAgkyQTzOZEFlunHtpUg==";
	internal static readonly string _g1804 = "xPJs5O0pdqiWk4Mz82oXuQ==";
	internal static readonly string _g1805 = "jTTll4NYzFAQS4uM4w3OWA==";
	internal static readonly string _g1806 = "PUZQiu0jWzPWHp+jnVi0fg==";
	internal static readonly string _g1807 = "PnoodLVHm6GMFs8QczDOFA==";
	internal static readonly string _g1808 = "V5xwReOvK5yGTuMlVuXXaw==";
	internal static readonly string _g1809 = "xE73b8I0gR+fR41c5T7gAg==";
	internal static readonly string _g1810 = "gRQ4pBpEqkHYltgvbDU8LQ==";
	/// <summary>
	/// The constructor's length check requires this field to decode to exactly 4 characters.
	/// </summary>
	internal static readonly string _g1811 = "fT1WbLl+FnRmBLmoMRf2UQ==";
	internal static readonly string _g1812 = "nVBQeeXzDuoigKcKioFPJQ==";
	/// <summary>
	/// The constructor's length check requires this field to decode to exactly 5 characters.
	/// </summary>
	internal static readonly string _g1813 = "pUNl201n9go49B4xBt/Ong==";
	
	/// <summary>
	/// These properties are read-only aliases for decoded fields. Reading any of them first
	/// triggers the static constructor, so callers always receive the value Decrypt produced.
	/// </summary>
	internal static string _g1814 { get { return _g1783; } }
	internal static string _g1815 { get { return _g1799; } }
	internal static string _g1816 { get { return _g1801; } }
	/// <summary>
	/// _g1817 and _g1818 both return _g1782, so they always yield the same string.
	/// </summary>
	internal static string _g1817 { get { return _g1782; } }
	internal static string _g1818 { get { return _g1782; } }
	/// <summary>
	/// This literal is returned exactly as written and is never routed through Decrypt, like every
	/// property from here to the end of the class. Reading it still runs the static constructor
	/// first, because the class has an explicit one.
	/// </summary>
	internal static string _g1819 { get { return "Java annotations will not correspond to existing C++/CLI attributes:"; } }
	internal static string Delete { get { return "delete"; } }
	internal static string Inline { get { return "inline"; } }
	internal static string Hook { get { return "hook"; } }
	/// <summary>
	/// HookReplacement returns Hook's text with a "__" prefix added.
	/// </summary>
	internal static string HookReplacement { get { return "__hook"; } }
	internal static string ManagedNewModifier { get { return "__gc"; } }
	internal static string String { get { return "String"; } }
	/// <summary>
	/// StdString's text is "std::string" with a lowercase s, unlike the capitalized "String"
	/// returned just above.
	/// </summary>
	internal static string StdString { get { return "std::string"; } }
}

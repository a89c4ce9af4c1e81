// Holds the encoded message strings; they are decoded once when the class is first used.

static class _g1739
{
	[System.Diagnostics.DebuggerHidden]
	static _g1739()
	{
		_g381._g382(_g19._g24);
		_g1740 = _g381._g385(_g1740);
		_g1741 = _g381._g385(_g1741);
		_g1742 = _g381._g385(_g1742);
		_g1743 = _g381._g385(_g1743);
		_g1744 = _g381._g385(_g1744);
		_g1745 = _g381._g385(_g1745);
		_g1746 = _g381._g385(_g1746);
		_g1747 = _g381._g385(_g1747);
		_g1748 = _g381._g385(_g1748);
		_g1749 = _g381._g385(_g1749);
		_g1750 = _g381._g385(_g1750);
		_g1751 = _g381._g385(_g1751);
		_g1752 = _g381._g385(_g1752);
		_g1753 = _g381._g385(_g1753);
		_g1754 = _g381._g385(_g1754);
		_g1755 = _g381._g385(_g1755);
		_g1756 = _g381._g385(_g1756);
		_g1757 = _g381._g385(_g1757);
		_g1758 = _g381._g385(_g1758);
		_g1759 = _g381._g385(_g1759);
		_g1760 = _g381._g385(_g1760);
		_g1761 = _g381._g385(_g1761);
		_g1762 = _g381._g385(_g1762);
		_g1763 = _g381._g385(_g1763);
		_g1765 = _g381._g385(_g1765);
		_g1764 = _g381._g385(_g1764);
		_g1766 = _g381._g385(_g1766);
		_g1767 = _g381._g385(_g1767);
		_g1768 = _g381._g385(_g1768);
		_g1769 = _g381._g385(_g1769);
		_g1770 = _g381._g385(_g1770);
		_g1771 = _g381._g385(_g1771);
		_g1772 = _g381._g385(_g1772);
		_g1773 = _g381._g385(_g1773);
		_g1774 = _g381._g385(_g1774);
		_g1775 = _g381._g385(_g1775);
		_g1776 = _g381._g385(_g1776);
		_g1777 = _g381._g385(_g1777);
		_g1778 = _g381._g385(_g1778);
		_g1779 = _g381._g385(_g1779);
		_g1780 = _g381._g385(_g1780);
		_g1781 = _g381._g385(_g1781);
		_g1782 = _g381._g385(_g1782);
		_g1783 = _g381._g385(_g1783);
		_g1784 = _g381._g385(_g1784);
		_g1785 = _g381._g385(_g1785);
		_g1786 = _g381._g385(_g1786);
		_g1787 = _g381._g385(_g1787);
		_g1788 = _g381._g385(_g1788);
		_g1789 = _g381._g385(_g1789);
		_g1790 = _g381._g385(_g1790);
		_g1791 = _g381._g385(_g1791);
		_g1792 = _g381._g385(_g1792);
		_g1793 = _g381._g385(_g1793);
		_g1794 = _g381._g385(_g1794);
		_g1795 = _g381._g385(_g1795);
		_g1796 = _g381._g385(_g1796);
		_g1797 = _g381._g385(_g1797);
		_g1798 = _g381._g385(_g1798);
		_g1799 = _g381._g385(_g1799);
		_g1800 = _g381._g385(_g1800);
		_g1801 = _g381._g385(_g1801);
		_g1802 = _g381._g385(_g1802);
		_g1803 = _g381._g385(_g1803);
		_g1804 = _g381._g385(_g1804);
		_g1805 = _g381._g385(_g1805);
		_g1806 = _g381._g385(_g1806);
		_g1807 = _g381._g385(_g1807);
		_g1808 = _g381._g385(_g1808);
		_g1809 = _g381._g385(_g1809);
		_g1810 = _g381._g385(_g1810);
		_g1811 = _g381._g385(_g1811);
		_g1812 = _g381._g385(_g1812);
		_g1813 = _g381._g385(_g1813);
		_g381._g383();
		if (_g1813.Length != 5 || _g1811.Length != 4) WarningHelper.ShowError(WarningHelper.EncodedMessage7 + ". " + WarningHelper.EncodedMessage5 + ". ");
	}
	internal static readonly string _g1740 = "EaG61N7IxUsUNz8T/hZE1A==";
	internal static readonly string _g1741 = "TBXemX8yKFHmK3+m5lEgFA==";
	internal static readonly string _g1742 = "0zEysCrXXYBIir/C6XA/CQ==";
	internal static readonly string _g1743 = "lDY1/N7wGGPMy3WgYn5bzQ==";
	internal static readonly string _g1744 = "FPTOxadCRcY4JhAF/GBySg==";
	internal static readonly string _g1745 = "bbaGIL/5HRuAn7in9NTj8Q==";
	internal static readonly string _g1746 = "aC6C66f8BfJRQzY87KV+rQ==";
	internal static readonly string _g1747 = "WaroaafhA+TjtLySFWQOFA==";
	internal static readonly string _g1748 = "hs4Fcuya/5SSBXvzYZepQw==";
	internal static readonly string _g1749 = "mnraEJA50e4PJnOMf8Q9LA==";
	internal static readonly string _g1750 = "HO6GmeVQl+Xr0FuTm4DXOQ==";
	internal static readonly string _g1751 = "7h9GNm6jaVQzhr2u2a1lJw==";
	internal static readonly string _g1752 = "vWNIFsXwl4+Xhb/eZSMEsQ==";
	internal static readonly string _g1753 = "mMeZFFtGFYiQh5BWerey5w==";
	internal static readonly string _g1754 = "Nt5y8sFxqd26BH0zvSUeuA==";
	internal static readonly string _g1755 = "LN5seOYVa4N5PNZQQf6CKQ==";
	internal static readonly string _g1756 = "aEQW8Bk7lP/jOdXBso5MWA==";
	internal static readonly string _g1757 = "BIh4qGscUjbKyqhHzasXgA==";
	internal static readonly string _g1758 = "c6YpyxBfwmam/XPUAgXfxw==";
	internal static readonly string _g1759 = "7i0b2UejITzs/wZVq1dFNg==";
	internal static readonly string _g1760 = "giea6+ekJ3yr7+QD8t8GPA==";
	internal static readonly string _g1761 = "SePNycqP02r3t1nTdnI9aA==";
	internal static readonly string _g1762 = "hI8k0bV7Si26ya+vCOPOrg==";
	internal static readonly string _g1763 = "zwt5cUptZyPeyObVhQpxDA==";
	internal static readonly string _g1764 = "LykaDkk1wHtqNLx4KrrQcg==";
	internal static readonly string _g1765 = "jOX0seuTJuZ5YPtO9Q7bLg==";
	internal static readonly string _g1766 = "blDzxERqACyYyHd60U9adg==";
	internal static readonly string _g1767 = "LHuTwD6MclBmjTA0THaP/w==";
	internal static readonly string _g1768 = "Jj115spwxmYfk+kyei0IGg==";
	internal static readonly string _g1769 = "RQnGkgwLeaj+rVz72FjHgQ==";
	internal static readonly string _g1770 = "tKXtHR+3gMS8NTd0fenVfw==";
	internal static readonly string _g1771 = "iohkW64jy0oYCJAhhfW8sw==";
	internal static readonly string _g1772 = "7zQgVzRdjXoOk2wiaNmuXw==";
	internal static readonly string _g1773 = "5aubPMpDc3g8uAKwmH7AwQ==";
	internal static readonly string _g1774 = "od2fTl4C0D8aYeVjtg31xg==";
	internal static readonly string _g1775 = "yz9ZsyUrgy3fori6tml82w==";
	internal static readonly string _g1776 = "y948tOU6NDon6qCY5Mgyjw==";
	internal static readonly string _g1777 = "7tVqSew8rSDWyj67yu0YeQ==";
	internal static readonly string _g1778 = "GNX5Vga9XIWlQIvu3a+kzA==";
	internal static readonly string _g1779 = "RL8CVEGYuc1+LhCH5/GyNQ==";
	internal static readonly string _g1780 = "ibY15+XMgRZKEbJSyonr/A==";
	internal static readonly string _g1781 = "fP5sp7CXGVegqsruY5BRNA==";
	internal static readonly string _g1782 = "2QuNwps2fvdkhAhOGGL/qA==";
	internal static readonly string _g1783 = "42W79svugPZimT92aOr/nw==";
	internal static readonly string _g1784 = "2Vsh1H5RbQ7Busn1t8ykag==";
	internal static readonly string _g1785 = "VhQzWVJv5cKWaWXwCp6s1w==";
	internal static readonly string _g1786 = "Ek1ow1jdF9UxkbFARYVyhw==";
	internal static readonly string _g1787 = "pH6VAC/XlWyeV/uLxgsP4A==";
	internal static readonly string _g1788 = "oMWjEIEZsy+q0SaYz10CjA==";
	internal static readonly string _g1789 = "gF7T6aPVGdC75Nl75WrRMA==";
	internal static readonly string _g1790 = "WsP55ta8l5oiOEBQIKPxIw==";
	internal static readonly string _g1791 = "tQxepBMeg0+2T3igUue6eg==";
	internal static readonly string _g1792 = "Dx6ifbj0w1xuFz29P+G7KQ==";
	internal static readonly string _g1793 = "KA5cMqPXawuiCclKFciUcQ==";
	internal static readonly string _g1794 = "s3jVU3mFtaW+nt2NS9UyXg==";
	internal static readonly string _g1795 = "QSPYjb/sdGW8GkExWXGY3A==";
	internal static readonly string _g1796 = "0CIhJhy/sqsXbulgmupoGQ==";
	internal static readonly string _g1797 = "KyXOXRXVlG5gIQvuaK1EDw==";
	internal static readonly string _g1798 = "HvZmhlyOqaMIaaS9lQvn2w==";
	internal static readonly string _g1799 = "P7hDh1hzplCMr80iQ4BmGg==";
	internal static readonly string _g1800 = "Ox0depkz27o+1j+eTebVYA==";
	internal static readonly string _g1801 = "zz9Adje9+WGnmp1M6HDlAA==";
	internal static readonly string _g1802 = "d1itElnlhZR9AQtur+zY/g==";
	internal static readonly string _g1803 = "4pDL7QWP8xIIwkZB/GMPKg==";
	internal static readonly string _g1804 = "0Yq6CYbzM1VKKrSYIQyJaQ==";
	internal static readonly string _g1805 = "jMxtU8neoE17MuntkM5jgg==";
	internal static readonly string _g1806 = "251sKo0DHDqel4sp+D0dvA==";
	internal static readonly string _g1807 = "rP49+IWB+bJIachojCJvyQ==";
	internal static readonly string _g1808 = "m8YhrgeIH227pqaPeBQ2Lw==";
	internal static readonly string _g1809 = "Ifm6Em/ws5QOEJfb3yXXFw==";
	internal static readonly string _g1810 = "kn8c2wm+l3eh9TpfXDk0wA==";
	internal static readonly string _g1811 = "/P1SeKpT0EZ2pTd6CYw0HA==";
	internal static readonly string _g1812 = "tSVgW/kHqlP/sce2OyRUGw==";
	internal static readonly string _g1813 = "k4Z2WzDBc5jvZoFCjm95ng==";
	
	internal static string _g1814 { get { return _g1783; } }
	internal static string _g1815 { get { return _g1799; } }
	internal static string _g1816 { get { return _g1801; } }
	internal static string _g1817 { get { return _g1782; } }
	internal static string _g1818 { get { return _g1782; } }
	internal static string _g1819 { get { return "Java annotations will not correspond to existing C++/CLI attributes:"; } }
}

using System;
using System.Collections.Generic;

internal static class Samples
{
	internal static void GetSourceAndTarget(Sample eSample, out string sSource, out string sTarget)
	{
		sSource = "";
		sTarget = "";

		switch (eSample)
		{
			case Sample.AbstractMethods:
				sSource = AbstractMethodsSource();

				break;
			case Sample.Arrays2003:
				sSource = Arrays2003Source();

				break;
			case Sample.CPlus11:
				sSource = CPlus11Source();

				break;
			case Sample.ClassicArrays:
				sSource = ClassicArraysSource();

				break;
			case Sample.ClassicIndexers:
				sSource = ClassicIndexersSource();

				break;
			case Sample.ClassicOperators:
				sSource = ClassicOperatorsSource();

				break;
			case Sample.ClassicProperties:
				sSource = ClassicPropertiesSource();

				break;
			case Sample.CLIArrays:
				sSource = CLIArraysSource();

				break;
			case Sample.CLIEventsAndDelegates:
				sSource = CLIEventsAndDelegatesSource();

				break;
			case Sample.CLIExplicitEvents:
				sSource = CLIExplicitEventsSource();

				break;
			case Sample.CLIGenericClasses:
				sSource = CLIGenericClassesSource();

				break;
			case Sample.CLIGenericMethods:
				sSource = CLIGenericMethodsSource();

				break;
			case Sample.CLIInterfaces:
				sSource = CLIInterfacesSource();

				break;
			case Sample.CLIOperators:
				sSource = CLIOperatorsSource();

				break;
			case Sample.CLIPropertiesAndIndexers:
				sSource = CLIPropertiesAndIndexersSource();

				break;
			case Sample.ConstructorsAndDestructors:
				sSource = ConstructorsAndDestructorsSource();

				break;
			case Sample.DefaultParameterValues:
				sSource = DefaultParameterValuesSource();

				break;
			case Sample.DefinesSample:
				sSource = DefinesSource();

				break;
			case Sample.ExplicitInterfaceMethods:

				sSource = ExplicitInterfaceMethodsSource();

				break;
			case Sample.Inheritance:
				sSource = InheritanceSource();

				break;
			case Sample.Interfaces2003:

				sSource = Interfaces2003Source();

				break;
			case Sample.Operators2003:
				sSource = Operators2003Source();

				break;
			case Sample.PropertiesAndIndexers2003:
				sSource = PropertiesAndIndexers2003Source();

				break;
			case Sample.TypeDefSamples:
				sSource = TypeDefSource();

				break;
			case Sample.VariableParams:
				sSource = VariableParamsSource();

				break;
		}
	}
	private static string DefinesSource()
	{
		return @"#define BLANK_TEXT
#define XX YY
#define TEST_STRING ""abc""
#define FOO 5
#define PI 3.14159
#define NEWLINE '\n'
#define MAX_TEST(y, z)y>z?y:z
void TestDefines()
{
	XX;
	x = PI * 3;
	x = s + NEWLINE;
	int i = MAX_TEST(2, 3);

	#if defined(XX)
		//...
	#elif defined(FOO)
		//...
	#elif defined(MAX_TEST)
		//...
	#endif
}

#define CONCAT(x,y) x##y
void TestConcat()
{
	y = CONCAT(A, B);
}

#define STRINGIZE(s) #s
void TestStringize()
{
	y = STRINGIZE(test);
}

#define CHARIZE(a) #@a
void TestCharize()
{
	x = CHARIZE(c);
}

#define VARIADIC(a, ...) SomeFunction(a, __VA_ARGS__)
void TestVariadic()
{
	VARIADIC(x, y, z);
}

#define FOO AAA

#ifdef FOO
	//...
#elif defined(FOOBAR)
	//...
#elif ! defined(FOO)
	//...
#endif

//don't need parentheses for the 'defined' arg:
#if defined FOOBAR
	//...
#elif ! defined FOOBAR
	//...
#endif

#undef FOO

#ifndef FOO
	//...
#endif

//testing specific values of the replacement-style defines:
#if FOO == AAA
	//...
#elif FOO == BBB
	//...
#endif";
	}
	private static string CLIArraysSource()
	{
		return
@"private ref class TestArrays
{
private:
	void TestLocalArrays()
	{
		array<int> ^x1;
		array<System::String^> ^x2;
		array<System::String^, 2> ^x3;
		array<System::String^> ^x4 = gcnew array<System::String^>(e);
		array<int, 2> ^x5 = gcnew array<int, 2>(2,3);
		array<short> ^x6 = gcnew array<short>(2);
		array<short> ^x7 = gcnew array<short>(2) {1,2};
		array<short> ^x8 = gcnew array<short> {1,2};
		array<short> ^x9 = {1,2};
		array<short, 2> ^x10 = gcnew array<short, 2>(2,2) {{1,2}, {3,4}};
		array<short, 2> ^x11 = {{1,2}, {3,4}};
	}

	array<int> ReturnArray()
	{
		return gcnew array<int>(2);
	}
};";
	}
	private static string CLIEventsAndDelegatesSource()
	{
		return
@"public ref class DelegateServer
{
public:
	delegate void DoubleClickEventHandler(System::Object ^sender, System::EventArgs ^e);
	event DoubleClickEventHandler ^DoubleClick;
	delegate void PageRefreshEventHandler(System::Object ^sender, System::EventArgs ^e);
	event PageRefreshEventHandler ^PageRefresh;
	event PageRefreshEventHandler ^PageRefreshAlt;
};

public ref class DelegateClient
{
private:
	DelegateServer ^x;

	void InitializeComponent()
	{
		x->DoubleClick += gcnew DelegateServer::DoubleClickEventHandler(this, &DelegateClient::z1);
		//z2 will handle two events:
		x->PageRefresh += gcnew DelegateServer::PageRefreshEventHandler(this, &DelegateClient::z2);
		x->PageRefreshAlt += gcnew DelegateServer::PageRefreshEventHandler(this, &DelegateClient::z2);
	}
	void z1(System::Object ^sender, System::EventArgs ^e)
	{
	}
	void z2(System::Object ^sender, System::EventArgs ^e)
	{
	}
};";
	}
	private static string ClassicArraysSource()
	{
		return
@"class foo
{
	int x1[2];
	int x2[2][3];

	void test(int p1[], int p2[2], int p3[][2], int p4[2][3])
	{
		char c1[] = {'s', 'a', 'm', 'p', 'l', 'e', '\0'};
		char c2[7] = {'s', 'a', 'm', 'p', 'l', 'e', '\0'};
		char c3[] = ""sample string"";
		char c4[14] = ""sample string"";
		char *c5 = ""sample string"";

		int x1[3];
		int y1[3] = {1,2,3};
		int z1[] = {1,2};

		int w1[2][3];
		int w2[2][3] = {{1,2,3}, {4,5,6}};
		int w3[][3] = {{1,2,3}, {4,5,6}};
	}
};";
	}
	private static string Arrays2003Source()
	{
		return
@"public __gc class foo
{
	int x __gc[];  //need __gc if not .net type
	Int32 y[];  //don't need __gc if .net type
	Int32 z __gc[];  //can optionally specify __gc on .net type
	TestClass *w15[,];
	static TestClass *w16[] = new TestClass*[2];
	static Int32 w17[,] = new Int32[2,3];

	void test(int p1 __gc[], Int32 p2[], Int32 p3[,])
	{
		int z1 __gc[] = {1,2};
		int z2 __gc[] = new int __gc[5];

		Int32 x13[];
		TestClass *x14[];
		TestClass *x15[,];
		TestClass *x16[] = new TestClass*[2];
		Int32 x17[,] = new Int32[2,3];
		TestClass *x18[] = __gc new TestClass*[2];
		Int32 x19[] = new Int32[2];
		Int32 x20[] = __gc new Int32[2];
		Int32 x21[] = {1,2};
	}
	static String* ReturnArrayOne() [,]
	{
		return new String* [2,2];
	}
	static String* ReturnArrayTwo() __gc[,]
	{
		return new String* [2,2];
	}
	static Int32 ReturnArrayThree() __gc[,]
	{
		return new Int32 [2,2];
	}
	Int32 m_Array[];
	public:
	__property Int32 get_Array()[]
	{
		return m_Array;
	}
};";
	}
	private static string InheritanceSource()
	{
		return
@"ref class DerivedClass: public BaseClass
{
	public:
	virtual void MethodOverride() override
	{
	}
	property int PropertyOverride
	{
		virtual int get() override sealed
		{
			return 1;
		}
		virtual void set(int i) override sealed
		{
		}
	}
};";
	}
	private static string CLIExplicitEventsSource()
	{
		return
@"class Test
{
	event f^ E1
	{
public:
		void add(f^ d)
		{ _E += d; }
private:
		void raise(int i)
		{ }
protected:
		void remove(f^ d)
		{ _E -= d; }
	}
};";
	}
	private static string CLIGenericClassesSource()
	{
		return
@"generic<typename SomeType>
public ref class GenericClass1
{
};
generic<typename SomeType> where SomeType: SomeBase
public ref class GenericClass2
{
};
generic<typename SomeType, typename SomeOtherType> where SomeType: SomeBase
public ref class GenericClass3
{
};
generic<typename SomeType> where SomeType: gcnew()
public ref class GenericClass4
{
};
generic<typename SomeType> where SomeType: Base1, Base2
public ref class GenericClass5
{
};
generic<typename SomeType, typename SomeOtherType> where SomeType: Base1, Base2 where SomeOtherType: gcnew()
public ref class GenericClass6
{
};
generic<typename SomeType, typename SomeOtherType>
public ref class GenericClass7
{
};
generic<typename SomeType, typename SomeOtherType> where SomeType: Base1, Base2 where SomeOtherType: Base3, gcnew()
public ref class GenericClass8
{
};

public ref class GenericInstantiator
{
public:
	void Test()
	{
		GenericClass1<short> ^GenericVariable1 = gcnew GenericClass1<short>();
		GenericClass2<TypeInheritingSomeBase^> ^GenericVariable2;
	}
};";
	}
	private static string CLIGenericMethodsSource()
	{
		return
@"public ref class Comparer
{
public:
	generic<typename T>
	static short Compare(T Arg1, T Arg2)
	{
		//...
	}
	generic<typename T1, typename T2>
	static short Compare(T1 Arg1, T2 Arg2)
	{
		//...
	}
};

public ref class TestCompare
{
public:
	void Test()
	{
		short X = 0;
		X = Comparer::Compare<int>(10, 20);
		X = Comparer::Compare<int, System::DateTime>(10, DateTime::Parse(""1/1/2005""));
	}
};";
	}
	private static string CPlus11Source()
	{
		return
@"class CPlus11Features
{
	void RawStringLiterals()
	{
		s = R""(abc\def)"";

		s = R""(""abc"")"";

		s = R""(abc
			def)"";
	}

	void RangeFor()
	{
		for (Foo *f : FooList)
		{
		}
	}

	void VectorAndMapInitialization()
	{
		std::vector<int> v1 { 1, 2, 3 };
		std::vector<int> v2 = { 1, 2, 3 };
		v2 = {1};
		vector<int> v3{}; // no elements
		vector<int> v4 = {}; // no elements

		std::map<string, string> map1 { {""Key1"", ""Value1""}, {""Key2"", ""Value2""} };
		map<string, string> map2 = { {""Key1"", ""Value1""}, {""Key2"", ""Value2""} };
		map2 = { {""Key1"", ""Value1""} };
		map<string, string> map3{}; // no elements
		map<string, string> map4 = {}; // no elements
	}
};";
	}
	private static string PropertiesAndIndexers2003Source()
	{
		return
@"class test
{
public:
	//2003 property format:
	__property int get_Name()
	{
		return _name;
	}
	__property void set_Name(int Name)
	{
		_name = Name;
	}

	__property void set_Foo(int Foo)
	{
		_foo = Foo;
	}
	__property int get_Foo()
	{
		return _foo;
	}

	//2003 separate declaration and implementation:
	__property int get_Row();
	__property void set_Row(int newvalue);

	//2003 indexer - just convert to a regular method:
	__property int get_Name(int i)
	{
		return somefield[i];
	}
	__property void set_Name(int i, int newvalue)
	{
		somefield[i] = newvalue;
	}

	//2003 indexer with separate declaration and implementation:
	__property int get_Row( int i );

	//2003 multi-param indexer:
	__property int get_Name(int i, int j)
	{
		return somefield[i, j];
	}
	__property void set_Name(int i, int j, int newvalue)
	{
		somefield[i, j] = newvalue;
	}
};

int test::get_Row()
{
	return somefield;
}
void test::set_Row(int newvalue)
{
	somefield = newvalue;
}
int test::get_Row( int i )
{
	return somefield[i];
}";
	}
	private static string CLIPropertiesAndIndexersSource()
	{
		return
@"public ref class test
{
public:
	//2005 shorthand property format:
	property double Shorthand2005;

	//2005 property format:
	property double Property2005AllInOne
	{
		double get()
		{
			return somefield;
		}
	private:
		void set(double newvalue)
		{
			somefield = newvalue;
		}
	}

	//2005 separate declaration and implementation:
	property double Property2005Separate
	{
	private:
		double get();
	internal:
		void set(double);
	}

	//2005 default indexer:
	property int default[int]
	{
		int get(int i)
		{
			return somefield[i];
		}
	private:
		void set(int i, int value)
		{
			somefield[i] = value;
		}
	}

	//2005 default indexer separate declaration and implementation:
	property int default[int]
	{
	private:
		int get( int i );
	internal:
		void set( int i, int value );
	}

	//2005 multi-param default indexer:
	property int default [int,int]
	{
		int get( int r, int c )
		{
			return somefield[r, c];
		}
	private:
		void set( int r, int c, int value )
		{
			somefield[r, c] = value;
		}
	}

	//2005 multi-param default indexer separate declaration and implementation:
	property int default[int,int]
	{
	private:
		int get( int r, int c);
	internal:
		void set( int r, int c, int value );
	}

	//2005 non-default indexer:
	property int Item[int]
	{
		int get(int i)
		{
			return somefield[i];
		}
	private:
		void set(int i, int value)
		{
			somefield[i] = value;
		}
	}

	//2005 non-default indexer separate declaration and implementation:
	property int Item[int]
	{
	private:
		int get( int i );
	internal:
		void set( int i, int value );
	}
};

double test::Property2005Separate::get()
{
	return somefield;
}
void test::Property2005Separate::set(double newvalue)
{
	somefield = newvalue;
}

int test::default::get(int i)
{
	return somefield[i];
}
void test::default::set(int i, int value)
{
	somefield[i] = value;
}

int test::default::get(int r, int c)
{
	return somefield[r,c];
}
void test::default::set(int r, int c, int value)
{
	somefield[r,c] = value;
}

int test::Item::get(int i)
{
	return somefield[i];
}
void test::Item::set(int i, int value)
{
	somefield[i] = value;
}";
	}
	private static string ExplicitInterfaceMethodsSource()
	{
		return
@"virtual void w(int x, short y) = ISomeInterface::z
{
}";
	}
	private static string DefaultParameterValuesSource()
	{
		return
@"class Test
{
public:

	//constructor with default value param:
	Test(int i = 0)
	{
	}

	void Method1(int i = 0)
	{
	}

	void Method2(int i = 0, int j = 1)
	{
	}

	void Method3(int i, int j = 1, int k = 2)
	{
	}
};";
	}
	private static string ConstructorsAndDestructorsSource()
	{
		return
@"class TestOne
{
public:
	TestOne()
	{
	}
	~TestOne()
	{
	}
};
class TestTwo
{
public:
	TestTwo();
	~TestTwo();
};

TestTwo::TestTwo()
{
}
TestTwo::~TestTwo()
{
}

//initialization lists or 'member initialization syntax':
class Test
{
	int m_val1;
	int m_val2;
	Foo m_obj1;
	Foo *m_pointer;
	Foo ^m_managedpointer;
	const int _constant;

	Test(int value1) : m_val1(value1), m_val2(2)
	{
	}

	Test() : m_obj1(1,2), m_val1(1), m_val2(2)
	{
	}

	Test() : m_pointer(NULL), m_managedpointer(nullptr), _constant( 1 )
	{
	}
};

//calling constructors
class ExternalFoo
{
	class InternalFoo
	{
		int m_value;
	public:
		InternalFoo(int x): m_value(x)
		{
		}
	};
	void CallInternalFoo()
	{
		//short version:
		InternalFoo y(1);
		//long version:
		InternalFoo z = InternalFoo(1);

		//multiple variables declared, some using constructor, some not:
		InternalFoo u(1), v, w(2), x = f(g);
	}
};";
	}
	private static string TypeDefSource()
	{
		return
@"typedef signed long int LONG;
class TestTypeDef
{
	LONG thisfield;
	void Test(LONG thisparam)
	{
		LONG thislocal;
	}
};

//typedef used in a redundant manner:
typedef struct SomeStruct
{
	int a;
	int b;
};
typedef enum SomeEnum:int
{
	a, b, c
};";
	}
	private static string ClassicOperatorsSource()
	{
		return
@"class OpTest
{
public:
	OpTest operator+(OpTest otherinstance);
	OpTest operator-(OpTest otherinstance);
	OpTest operator*(OpTest otherinstance);
	OpTest operator/(OpTest otherinstance);
	bool operator ==(OpTest otherinstance);
	bool operator !=(OpTest otherinstance);
	OpTest operator ++();
	OpTest operator --();
	OpTest operator %(OpTest otherinstance);
	OpTest operator ^(OpTest otherinstance);
	bool operator &(OpTest otherinstance);
	bool operator |(OpTest otherinstance);
	OpTest operator <<(OpTest otherinstance);
	OpTest operator >>(OpTest otherinstance);
	bool operator >(OpTest otherinstance);
	bool operator <(OpTest otherinstance);
	bool operator >=(OpTest otherinstance);
	bool operator <=(OpTest otherinstance);
	OpTest operator ~();
	bool operator !();
	bool operator &&(OpTest otherinstance);
	bool operator ||(OpTest otherinstance);
};

OpTest OpTest::operator+(OpTest other){}
OpTest OpTest::operator-(OpTest other){}
OpTest OpTest::operator*(OpTest other){}
OpTest OpTest::operator/(OpTest other){}
bool OpTest::operator ==(OpTest other){}
bool OpTest::operator !=(OpTest other){}
OpTest OpTest::operator ++(){}
OpTest OpTest::operator --(){}
OpTest OpTest::operator %(OpTest other){}
OpTest OpTest::operator ^(OpTest other){}
bool OpTest::operator &(OpTest other){}
bool OpTest::operator |(OpTest other){}
OpTest OpTest::operator <<(OpTest other){}
OpTest OpTest::operator >>(OpTest other){}
bool OpTest::operator >(OpTest other){}
bool OpTest::operator <(OpTest other){}
bool OpTest::operator >=(OpTest other){}
bool OpTest::operator <=(OpTest other){}
OpTest OpTest::operator ~(){}
bool OpTest::operator !(){}
bool OpTest::operator &&(OpTest other){}
bool OpTest::operator ||(OpTest other){}

class TestOperatorCalls
{
	void OperatorTest()
	{
		OpTest o;

		//binary operators:
		x = o + o;
		x = o - o;
		x = o * o;
		x = o / o;
		x = o % 2;
		x = o & o;
		x = o | o;
		x = o << 2;
		x = o >> 2;
		x = o ^ o;

		//unary operators:
		x = !o;
		x = ~o;
		x = ++o;
		x = o++;
		x = --o;
		x = o--;

		//relational operators:
		OpTest u;
		x = o == u;
		x = o != u;
		x = o < u;
		x = o <= u;
		x = o > u;
		x = o >= u;
	}
};";
	}
	private static string ClassicPropertiesSource()
	{
		return
@"class X
{
public:
   int __declspec(property(get=get_Size, put=set_Size)) Size;

   int get_Size()
   {
      return size_;
   }
   void set_Size(int size)
   {
      size_ = size;
   }

private:
   int size_;
};

struct S {
   int i;
   void putprop(int j) { 
      i = j;
   }
   int getprop() {
      return i;
   }

   __declspec(property(get = getprop, put = putprop)) int The_prop;
};";
	}
	private static string ClassicIndexersSource()
	{
		return
@"class test
{
public:
	//classic default indexer via operator overload:
	int z[10];
	int operator[](int i)
	{
		return z[i];
	}
	int &operator[](int i)
	{
		return z[i];
	}

	//classic default indexer via operator overload with separate declaration and implementation:
	int operator[](int i);
};

int test::operator[](int i)
{
	return z[i];
}";
	}
	private static string VariableParamsSource()
	{
		return
@"void ClassicParamArray(...)
{
	va_list x;
	va_start(x);
	y = va_arg(x, int);
	va_end(x);

	//another pass through:
	va_start(x);
	y = va_arg(x, int);
	va_end(x);
}

void CLIParamArray(... array<System::Object^> ^args)
{
}";
	}
	private static string Operators2003Source()
	{
		return
@"class Ops
{
public:
	//2003 operator declarations:
	static x* op_Implicit(int i);
	static int op_Explicit(x* value);
	static int op_Addition(x* value1, y* value2);
	static bool op_BitwiseAnd(x* value1, y* value2);
	static bool op_BitwiseOr(x* value1, y* value2);
	static int op_Decrement(x* value);
	static int op_Division(x* value1, y* value2);
	static bool op_Equality(x* value1, y* value2);
	static bool op_ExclusiveOr(x* value1, y* value2);
	static bool op_GreaterThan(x* value1, y* value2);
	static bool op_GreaterThanOrEqual(x* value1, y* value2);
	static int op_Increment(x* value);
	static bool op_Inequality(x* value1, y* value2);
	static int op_LeftShift(x* value, y* value2);
	static bool op_LessThan(x* value1, y* value2);
	static bool op_LessThanOrEqual(x* value1, y* value2);
	static int op_Modulus(x* value1, y* value2);
	static int op_Multiply(x* value1, y* value2);
	static bool op_Negation(x* value1);
	static int op_OnesComplement(x* value1);
	static int op_RightShift(x* value1, y* value2);
	static int op_Subtraction(x* value1, y* value2);
	static int op_UnaryNegation(x* value1);
	static int op_UnaryPlus(x* value1);
};

//2003 operator implementations:
x* Ops::op_Implicit(int i) {}
int Ops::op_Explicit(x* value) {}
int Ops::op_Addition(x* value1, y* value2) {}
bool Ops::op_BitwiseAnd(x* value1, y* value2) {}
bool Ops::op_BitwiseOr(x* value1, y* value2) {}
int Ops::op_Decrement(x* value) {}
int Ops::op_Division(x* value1, y* value2) {}
bool Ops::op_Equality(x* value1, y* value2) {}
bool Ops::op_ExclusiveOr(x* value1, y* value2) {}
bool Ops::op_GreaterThan(x* value1, y* value2) {}
bool Ops::op_GreaterThanOrEqual(x* value1, y* value2) {}
int Ops::op_Increment(x* value) {}
bool Ops::op_Inequality(x* value1, y* value2) {}
int Ops::op_LeftShift(x* value, y* value2) {}
bool Ops::op_LessThan(x* value1, y* value2) {}
bool Ops::op_LessThanOrEqual(x* value1, y* value2) {}
int Ops::op_Modulus(x* value1, y* value2) {}
int Ops::op_Multiply(x* value1, y* value2) {}
bool Ops::op_Negation(x* value1) {}
int Ops::op_OnesComplement(x* value1) {}
int Ops::op_RightShift(x* value1, y* value2) {}
int Ops::op_Subtraction(x* value1, y* value2) {}
int Ops::op_UnaryNegation(x* value1) {}
int Ops::op_UnaryPlus(x* value1) {}

class Use2003Operators
{
	void Test2003Operators()
	{
		x = Ops.op_Implicit(y);
		x = Ops.op_Explicit(y);
		x = Ops.op_Addition(y, z);
		x = Ops.op_BitwiseAnd(y, z);
		x = Ops.op_BitwiseOr(y, z);
		x = Ops.op_Decrement(y);
		x = Ops.op_Division(y, z);
		x = Ops.op_Equality(y, z);
		x = Ops.op_ExclusiveOr(y, z);
		x = Ops.op_GreaterThan(y, z);
		x = Ops.op_GreaterThanOrEqual(y, z);
		x = Ops.op_Increment(y);
		x = Ops.op_Inequality(y, z);
		x = Ops.op_LeftShift(y, z);
		x = Ops.op_LessThan(y, z);
		x = Ops.op_LessThanOrEqual(y, z);
		x = Ops.op_Modulus(y, z);
		x = Ops.op_Multiply(y, z);
		x = Ops.op_Negation(y);
		x = Ops.op_OnesComplement(y);
		x = Ops.op_RightShift(y, z);
		x = Ops.op_Subtraction(y, z);
		x = Ops.op_UnaryNegation(y);
		x = Ops.op_UnaryPlus(y);
	}
};";
	}
	private static string CLIOperatorsSource()
	{
		return
@"public ref class Ops
{
public:
	//2005 operator declarations:
	static operator int(Ops^ i);
	static explicit operator Ops^(int value);
	static Ops^ operator +(Ops^ lhs, Ops^ rhs);
};

//2005 operator implementations:
Ops::operator int(Ops^ i) {}
explicit Ops::operator Ops^(int value) {}
Ops^ Ops::operator +(Ops^ lhs, Ops^ rhs) {}";
	}
	private static string Interfaces2003Source()
	{
		return
@"__gc __interface test
{
public:
	__property void set_Z(SomeType);
	__property SomeType get_Z();
	virtual void A()=0;
	virtual void B() = 0;
};";
	}
	private static string CLIInterfacesSource()
	{
		return
@"interface class test
{
public:
	property ValueType X {ValueType get(); void set(ValueType);}
	property RefType ^Y {RefType ^get(); void set(RefType^);}
	property RefType^ Z {RefType^ get(); void set(RefType^);}
	void A();
};";
	}
	private static string AbstractMethodsSource()
	{
		return
@"class TestClassicAbstractMethods
{
public:
	virtual void A()=0;
	virtual void B() = 0;
};";
	}
}

/*
 * Turns CLR values into the interpreter's typed operand objects and back, and implements 32-bit
 * integer arithmetic on them. Wrap picks an operand class from a runtime Type for a raw object,
 * while WrapAs does the same for an existing operand by reading it through its own As accessors,
 * so every conversion follows the source operand's overrides. The base accessors fall back to
 * Convert on GetValue, whereas IntValue overrides them with direct casts that truncate or
 * sign-extend. The static constructor records the pointer size and locates a method by reflection
 * before any operand is used. IntValue's static operators read both sides through AsInt or
 * AsUInt32, so they accept any operand kind.
 */
using System;
using System.Reflection;
using System.Runtime.InteropServices;

public partial class Interpreter {
    private abstract partial class Operand {
        /// <summary>
        /// Enums are tested first because GetTypeCode reports an enum's underlying integer code,
        /// which would otherwise route it to a plain numeric box; Wrap(3, someEnumType) becomes
        /// Enum.ToObject of 3 inside a BoxedValueWrapper. Primitives go through Convert, which
        /// throws OverflowException when the value does not fit the target type.
        /// </summary>
        public static unsafe Operand Wrap(object value, Type type) {
            if (type.IsEnum) {
                if (!(value is Enum)) value = Enum.ToObject(type, value);
                return new BoxedValueWrapper(value);
            }
            switch (Type.GetTypeCode(type)) {
                case TypeCode.Boolean: return new BoolBox(Convert.ToBoolean(value));
                case TypeCode.Char: return new CharAccessor(Convert.ToChar(value));
                case TypeCode.SByte: return new SByteValue(Convert.ToSByte(value));
                case TypeCode.Byte: return new ByteValue(Convert.ToByte(value));
                case TypeCode.Int16: return new ShortValue(Convert.ToInt16(value));
                case TypeCode.UInt16: return new ShortOperand(Convert.ToUInt16(value));
                case TypeCode.Int32: return new IntValue(Convert.ToInt32(value));
                case TypeCode.UInt32: return new UInt32Accessor(Convert.ToUInt32(value));
                case TypeCode.Int64: return new LongValue(Convert.ToInt64(value));
                case TypeCode.UInt64: return new ULongBox(Convert.ToUInt64(value));
                case TypeCode.Single: return new FloatValue(Convert.ToSingle(value));
                case TypeCode.Double: return new DoubleValue(Convert.ToDouble(value));
            }
            // nint and nuint have no TypeCode of their own, so they are checked after the switch;
            // these casts are unboxing conversions, so value must already be boxed as exactly that
            // type.
            if (type == typeof(nint)) return new BinaryOps((nint)value);
            if (type == typeof(nuint)) return new NativeIntValue((nuint)value);
            if (type.IsValueType) return new PointerAccessor(type, value);
            // Pointer.Unbox pulls the raw address out of a boxed System.Reflection.Pointer, and
            // the address is stored as a native-int operand.
            if (type.IsPointer) return new BinaryOps(new IntPtr(Pointer.Unbox(value)));
            if (type == typeof(ClassBox)) return new ClassBox(value);
            if (type == typeof(PinnedAccessor)) return new PinnedAccessor(value);
            if (type == typeof(NullableBox)) return new NullableBox(value);
            return new Handle(value);
        }

        /// <summary>
        /// These defaults read GetValue through Convert, so a subclass that overrides only GetValue
        /// still supports every accessor; Convert rounds floating values and throws when they are
        /// out of range.
        /// </summary>
        public virtual long AsLong() => Convert.ToInt64(this.GetValue());
        public virtual unsafe void WriteToPointer(void* target, Type type) => throw new InvalidOperationException();
        public virtual bool IsNonZero() => false;
        public virtual double AsDouble() => Convert.ToDouble(GetValue());
        public virtual Operand ConvertTo() => throw new InvalidOperationException();
        public virtual byte AsByte() => Convert.ToByte(this.GetValue());

        /// <summary>
        /// For a by-ref type the element type is used and this operand's value is taken as the
        /// address it points to. Other conversions call this operand's own As methods, so the
        /// source's overrides decide truncation. ThreadSafeValue receives the operand itself rather
        /// than its value.
        /// </summary>
        public virtual Operand WrapAs(Type type) {
            if (type.IsByRef) {
                type = type.GetElementType();
                return new ByRefBox(type, AsIntPtr());
            }
            if (type.IsEnum) {
                var value = GetValue();
                if (!(value is Enum)) value = Enum.ToObject(type, value);
                return new BoxedValueWrapper(value);
            }
            switch (Type.GetTypeCode(type)) {
                case TypeCode.Boolean: return new BoolBox(AsBool());
                case TypeCode.Char: return new CharAccessor(AsChar());
                case TypeCode.SByte: return new SByteValue(AsSByte());
                case TypeCode.Byte: return new ByteValue(AsByte());
                case TypeCode.Int16: return new ShortValue(AsInt16());
                case TypeCode.UInt16: return new ShortOperand(AsUShort());
                case TypeCode.Int32: return new IntValue(AsInt());
                case TypeCode.UInt32: return new UInt32Accessor(AsUInt32());
                case TypeCode.Int64: return new LongValue(AsLong());
                case TypeCode.UInt64: return new ULongBox(AsULong());
                case TypeCode.Single: return new FloatValue(AsSingle());
                case TypeCode.Double: return new DoubleValue(AsDouble());
            }
            if (type == typeof(nint)) return new BinaryOps(AsIntPtr());
            if (type == typeof(nuint)) return new NativeIntValue(AsNUInt());
            if (type == typeof(ThreadSafeValue)) return new ThreadSafeValue(this);
            if (type.IsValueType) return new PointerAccessor(type, GetValue());
            if (type.IsPointer) return new BinaryOps(AsIntPtr());
            return new Handle(GetValue());
        }

        public virtual bool AsBool() => Convert.ToBoolean(this.GetValue());
        public virtual nuint AsNUInt() => throw new InvalidOperationException();
        public virtual char AsChar() => Convert.ToChar(this.GetValue());
        public virtual sbyte AsSByte() => Convert.ToSByte(GetValue());
        public virtual ushort AsUShort() => Convert.ToUInt16(this.GetValue());
        public virtual int AsInt() => Convert.ToInt32(GetValue());
        public virtual ulong AsULong() => Convert.ToUInt64(this.GetValue());

        /// <summary>
        /// When the field belongs to a struct but the held value is a primitive, the value is
        /// treated as an address and the struct is copied from memory with Marshal.PtrToStructure
        /// before the field is read.
        /// </summary>
        public object GetFieldValue(FieldInfo field) {
            var owner = GetValue();
            if (owner != null && field.DeclaringType.IsValueType && owner.GetType().IsPrimitive)
                owner = Marshal.PtrToStructure(AsIntPtr(), field.DeclaringType);
            return field.GetValue(owner);
        }

        /// <summary>
        /// Stores the first public method found with two parameters whose first is void*;
        /// WriteToPointer fits that shape. The loop returns on the first match.
        /// </summary>
        static unsafe Operand() {
            PointerSize = IntPtr.Size;
            var methods = typeof(Operand).GetMethods();
            for (var i = 0; i < methods.Length; i++) {
                var method = methods[i];
                var parameters = method.GetParameters();
                if (parameters.Length != 2) continue;
                if (parameters[0].ParameterType == typeof(void*)) {
                    ConversionMethod = method;
                    return;
                }
            }
        }
    }

    private sealed class IntValue : NumericAccessor {
        private int value;

        public IntValue(int value) {
            this.value = value;
        }

        /// <summary>
        /// Both sides are reinterpreted as uint, so -1 % 3 becomes 4294967295 % 3 = 0 rather than
        /// the signed -1; a zero divisor throws DivideByZeroException.
        /// </summary>
        public static Operand RemainderOf(Operand left, Operand right) {
            var dividend = left.AsUInt32();
            var divisor = right.AsUInt32();
            return new IntValue((int)(dividend % divisor));
        }

        /// <summary>
        /// Arithmetic shift keeps the sign, so -8 &gt;&gt; 1 = -4; C# uses only the low five bits
        /// of an int shift count, so a count of 33 shifts by 1.
        /// </summary>
        public static Operand ShiftRight(Operand left, Operand right) {
            var operand = left.AsInt();
            var count = right.AsInt();
            return new IntValue(operand >> count);
        }

        /// <summary>
        /// Unsigned division: -2 / 2 is read as 4294967294 / 2 = 2147483647.
        /// </summary>
        public static Operand DivideUnsigned(Operand left, Operand right) {
            var dividend = left.AsUInt32();
            var divisor = right.AsUInt32();
            return new IntValue((int)(dividend / divisor));
        }

        /// <summary>
        /// The product is formed in 64 bits so it cannot wrap. Only the low 32 bits are kept, and
        /// the OffsetAccessor gets a nonzero constant when any high bit is set: 65536 * 65536 =
        /// 4294967296 keeps 0 and passes the constant.
        /// </summary>
        public static Operand MultiplyWide(Operand left, Operand right) {
            ulong a = left.AsUInt32();
            ulong b = right.AsUInt32();
            var product = a * b;
            return new OffsetAccessor(new IntValue((int)product), product != (uint)product ? 680033313 : 0);
        }

        /// <summary>
        /// Signed variant: the 64-bit product is compared with its sign-extended low half, so 3 *
        /// -2 = -6 passes 0 while 65536 * 65536 passes the constant.
        /// </summary>
        public static Operand MultiplyLong(Operand left, Operand right) {
            long a = left.AsInt();
            long b = right.AsInt();
            var product = a * b;
            return new OffsetAccessor(new IntValue((int)product), product != (int)product ? 293731841 : 0);
        }

        /// <summary>
        /// The remainder takes the dividend's sign, so -7 % 3 = -1.
        /// </summary>
        public static Operand Modulo(Operand left, Operand right) {
            var dividend = left.AsInt();
            var divisor = right.AsInt();
            return new IntValue(dividend % divisor);
        }

        /// <summary>
        /// Truncates toward zero, so -7 / 2 = -3; a zero divisor throws.
        /// </summary>
        public static Operand DivideSigned(Operand left, Operand right) {
            var dividend = left.AsInt();
            var divisor = right.AsInt();
            return new IntValue(dividend / divisor);
        }

        public override ushort AsUShort() => (ushort)value;
        public override bool AsBool() => value != 0;
        public override long AsLong() => value;
        public override char AsChar() => (char)value;
        /// <summary>
        /// AsIntPtr and AsULong sign-extend, so -1 becomes all one bits, whereas AsNUInt first
        /// casts to uint, so -1 becomes 4294967295.
        /// </summary>
        public override nint AsIntPtr() => new IntPtr(value);
        public override uint AsUInt32() => (uint)value;
        /// <summary>
        /// Returns a new IntValue, so SetValue on the copy leaves this operand unchanged.
        /// </summary>
        public override Operand CreateAccessor() => new IntValue(value);
        public override byte AsByte() => (byte)value;
        public override ulong AsULong() => (ulong)value;
        public override double AsDouble() => value;
        public override int AsInt() => this.value;
        public override nuint AsNUInt() => new UIntPtr((uint)value);
        public override sbyte AsSByte() => (sbyte)value;
        public override short AsInt16() => (short)value;
        public override float AsSingle() => value;
        public override object GetValue() => value;

        /// <summary>
        /// An operand is read through its own AsInt; any other input goes through Convert.ToInt32,
        /// which maps null to 0, rounds 2.5 to 2 and throws when the value does not fit.
        /// </summary>
        public override void SetValue(object newValue) {
            var operand = newValue as Operand;
            if (operand != null) {
                value = operand.AsInt();
                return;
            }
            value = Convert.ToInt32(newValue);
        }
    }

    /// <summary>
    /// Stores a bool but reports 1 or 0 as an int, and CreateAccessor returns an IntValue, so a
    /// copied bool becomes an integer operand.
    /// </summary>
    private sealed class BoolBox : NumericAccessor {
        private bool boolValue;

        public override void SetValue(object newValue) {
            var operand = newValue as Operand;
            if (operand != null) {
                boolValue = operand.AsBool();
                return;
            }
            boolValue = Convert.ToBoolean(newValue);
        }

        public override Operand CreateAccessor() => new IntValue(AsInt());
        public override object GetValue() => boolValue;
        public override int AsInt() => boolValue ? 1 : 0;
    }

    private sealed partial class Binding2 : Operand {
        private object boxedValue;
        private FieldInfo fieldInfo;
    }
}

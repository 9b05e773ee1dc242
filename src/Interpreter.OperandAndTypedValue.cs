public partial class Interpreter {
	private abstract partial class Operand {
		/// <summary>
		/// WrapAs builds the operand subclass for a runtime type. It reads the value through this
		/// operand's own As* accessors, so a subclass that overrides an accessor also changes what
		/// WrapAs produces. The checks run in a fixed order: by-ref types, enums, the primitive
		/// type codes, nint and nuint, SynchronizedValue, other value types and pointers. Anything
		/// else becomes a Handle.
		/// </summary>
		public virtual Interpreter.Operand WrapAs(global::System.Type type) {
			// For a by-ref type such as int&, this operand's value is taken as an address, and the
			// ReferenceValue gets the element type, here int.
			if (type.IsByRef) {
				return new Interpreter.ReferenceValue(type.GetElementType(), AsIntPtr());
			}

			// Enums must be handled before the switch, because Type.GetTypeCode reports an enum's
			// underlying type code, which would drop it into an integer case.
			if (type.IsEnum) {
				object value = GetObject();

				// A plain number is turned into a boxed enum of the requested type. A value that
				// is already some enum is kept as it is.
				if (!(value is global::System.Enum)) {
					value = global::System.Enum.ToObject(type, value);
				}

				return new Interpreter.EnumValue(value);
			}

			// Types without a case here, such as decimal, DateTime, string, nint, nuint, structs
			// and pointers, fall through to the checks below.
			switch (global::System.Type.GetTypeCode(type)) {
			case global::System.TypeCode.Boolean:
				return new Interpreter.BooleanValue(AsBoolean());
			case global::System.TypeCode.Char:
				return new Interpreter.CharValue(AsChar());
			case global::System.TypeCode.SByte:
				return new Interpreter.SByteValue(AsSByte());
			case global::System.TypeCode.Byte:
				return new Interpreter.ByteValue(AsByte());
			case global::System.TypeCode.Int16:
				return new Interpreter.Int16Box(AsInt16());
			case global::System.TypeCode.UInt16:
				return new Interpreter.ShortOperand(AsUInt16());
			case global::System.TypeCode.Int32:
				return new Interpreter.IntValue(AsInt32());
			case global::System.TypeCode.UInt32:
				return new Interpreter.UInt32Value(AsUInt32());
			case global::System.TypeCode.Int64:
				return new Interpreter.LongValue(AsInt64());
			case global::System.TypeCode.UInt64:
				return new Interpreter.UInt64Value(AsUInt64());
			case global::System.TypeCode.Single:
				return new Interpreter.FloatValue(AsSingle());
			case global::System.TypeCode.Double:
				return new Interpreter.DoubleValue(AsDouble());
			}

			// nint and nuint are value types, so they must be matched before the IsValueType
			// check, or they would end up in a GenericHolderValue.
			if (type == typeof(nint)) {
				return new Interpreter.Combiner(AsIntPtr());
			}

			if (type == typeof(nuint)) {
				return new Interpreter.UIntPtrValue(AsUIntPtr());
			}

			// Unlike the other cases, this wraps the operand itself rather than a value read from
			// it.
			if (type == typeof(Interpreter.SynchronizedValue)) {
				return new Interpreter.SynchronizedValue(this);
			}

			// This covers any other struct, including decimal and DateTime, whose type codes have
			// no case in the switch; the boxed object is kept.
			if (type.IsValueType) {
				return new Interpreter.GenericHolderValue(type, GetObject());
			}

			if (type.IsPointer) {
				return new Interpreter.Combiner(AsIntPtr());
			}

			return new Interpreter.Handle(GetObject());
		}

		/// <summary>
		/// Convert.ToUInt32 returns 0 for null and throws OverflowException for values outside the
		/// range, for example -1.
		/// </summary>
		public virtual uint AsUInt32() {
			return global::System.Convert.ToUInt32(GetObject());
		}

		/// <summary>
		/// When the field belongs to a struct but the held value is a primitive, that primitive is
		/// treated as an address. The struct is then copied out of unmanaged memory with
		/// Marshal.PtrToStructure before the field is read.
		/// </summary>
		public virtual object GetFieldValue(
			global::System.Reflection.FieldInfo field
		) {
			object target = GetObject();

			if (
				target != null &&
				field.DeclaringType.IsValueType
			) {
				if (target.GetType().IsPrimitive) {
					target = global::System.Runtime.InteropServices
					.Marshal
					.PtrToStructure(
						AsIntPtr(),
						field.DeclaringType
					);
				}
			}

			// If the target is null, FieldInfo.GetValue can only succeed for a static field.
			return field.GetValue(target);
		}

		public virtual ulong AsUInt64() {
			return global::System.Convert
				.ToUInt64(
					GetObject()
				);
		}

		/// <summary>
		/// WriteUnsafe has the two-parameter, void*-first shape that the static constructor
		/// searches for. At this level it always throws.
		/// </summary>
		public virtual unsafe void WriteUnsafe(
			void* address,
			global::System.Type type
		) {
			throw new global::System
				.InvalidOperationException();
		}

		protected Operand() {
		}

		public virtual byte AsByte() {
			return global::System.Convert
				.ToByte(
					GetObject()
				);
		}

		/// <summary>
		/// Wrap is the static counterpart of WrapAs for a raw object. It converts the value with
		/// Convert rather than through operand accessors. It has no by-ref or SynchronizedValue
		/// case, and it adds exact-type checks for ClassValue, OpaqueValue and InnerWrapper.
		/// </summary>
		public static unsafe Interpreter.Operand Wrap(
			object value,
			global::System.Type type
		) {
			if (type.IsEnum) {
				if (!(value is global::System.Enum)) {
					value = global::System.Enum.ToObject(
						type,
						value
					);
				}

				return new Interpreter.EnumValue(value);
			}

			switch (global::System
				.Type
				.GetTypeCode(
					type
				)) {
			case global::System.TypeCode.Boolean:
				return new Interpreter.BooleanValue(
					global::System.Convert.ToBoolean(
						value
					)
				);
			case global::System.TypeCode.Char:
				return new Interpreter.CharValue(
					global::System.Convert.ToChar(
						value
					)
				);
			case global::System.TypeCode.SByte:
				return new Interpreter.SByteValue(
					global::System.Convert.ToSByte(
						value
					)
				);
			case global::System.TypeCode.Byte:
				return new Interpreter.ByteValue(
					global::System.Convert.ToByte(
						value
					)
				);
			case global::System.TypeCode.Int16:
				return new Interpreter.Int16Box(
					global::System.Convert.ToInt16(
						value
					)
				);
			case global::System.TypeCode.UInt16:
				return new Interpreter.ShortOperand(
					global::System.Convert.ToUInt16(
						value
					)
				);
			case global::System.TypeCode.Int32:
				return new Interpreter.IntValue(
					global::System.Convert.ToInt32(
						value
					)
				);
			case global::System.TypeCode.UInt32:
				return new Interpreter.UInt32Value(
					global::System.Convert.ToUInt32(
						value
					)
				);
			case global::System.TypeCode.Int64:
				return new Interpreter.LongValue(
					global::System.Convert.ToInt64(
						value
					)
				);
			case global::System.TypeCode.UInt64:
				return new Interpreter.UInt64Value(
					global::System.Convert.ToUInt64(
						value
					)
				);
			case global::System.TypeCode.Single:
				return new Interpreter.FloatValue(
					global::System.Convert.ToSingle(
						value
					)
				);
			case global::System.TypeCode.Double:
				return new Interpreter.DoubleValue(
					global::System.Convert.ToDouble(
						value
					)
				);
			}

			// These are unbox casts, so the value must be a boxed nint or nuint exactly. A boxed
			// int, for example, throws InvalidCastException.
			if (type == typeof(nint)) {
				return new Interpreter.Combiner(
					(nint)value
				);
			}

			if (type == typeof(nuint)) {
				return new Interpreter.UIntPtrValue(
					(nuint)value
				);
			}

			if (type.IsValueType)
			return new Interpreter.GenericHolderValue(
				type,
				value
			);

			// A pointer value arrives boxed as System.Reflection.Pointer. Pointer.Unbox yields the
			// void*, which is then stored as an IntPtr.
			if (type.IsPointer) {
				return new Interpreter.Combiner(
					new global::System
					.IntPtr(
						global::System
						.Reflection
						.Pointer
						.Unbox(
							value
						)
					)
				);
			}

			// These checks compare exact types only, so subclasses of these classes fall through
			// to Handle.
			if (type == typeof(Interpreter.ClassValue)) {
				return new Interpreter.ClassValue(value);
			}

			if (type == typeof(Interpreter.OpaqueValue)) {
				return new Interpreter.OpaqueValue(value);
			}

			if (type == typeof(Interpreter.InnerWrapper)) {
				return new Interpreter.InnerWrapper(value);
			}

			return new Interpreter.Handle(value);
		}

		public virtual double AsDouble() {
			return global::System.Convert.ToDouble(
				GetObject()
			);
		}

		public virtual bool AsBoolean() {
			return global::System.Convert.ToBoolean(
				GetObject()
			);
		}

		public virtual long AsInt64() {
			return global::System
				.Convert
				.ToInt64(
					GetObject()
				);
		}

		public virtual void NoOp() {
		}

		public virtual bool AsFlag() {
			return false;
		}

		/// <summary>
		/// ToDefault throws unless a subclass overrides it, as TypedValue does.
		/// </summary>
		public virtual Interpreter.Operand ToDefault() {
			throw new
				global::System
				.InvalidOperationException();
		}

		public virtual char AsChar() {
			return global::System
				.Convert
				.ToChar(
					GetObject()
				);
		}

		public virtual short AsInt16() {
			return global::System
				.Convert
				.ToInt16(
					GetObject()
				);
		}

		public virtual int AsInt32() {
			return global::System
				.Convert
				.ToInt32(
					GetObject()
				);
		}

		/// <summary>
		/// The static constructor records IntPtr.Size, which is 4 or 8. It then scans the public
		/// methods of Operand for the first one taking two parameters with void* first, stops
		/// there, and stores that method as ItemAccessor.
		/// </summary>
		unsafe static Operand() {
			PointerSize = global::System.IntPtr.Size;

			global::System.Reflection.MethodInfo[] methods = typeof(
				Interpreter.Operand
			).GetMethods();

			for (int i = 0; i < methods.Length; i++) {
				global::System.Reflection.MethodInfo method = methods[i];
				global::System.Reflection.ParameterInfo[] parameters = method.GetParameters();

				if (
					parameters.Length == 2 &&
					parameters[0].ParameterType == typeof(void*)
				) {
					ItemAccessor = method;
					break;
				}
			}
		}
	}

	/// <summary>
	/// TypedValue pairs an inner operand with a type. Reads and writes go straight to the inner
	/// operand, and the type is used only by ToDefault.
	/// </summary>
	private class TypedValue : Interpreter.Operand {
		private global::System.Type targetType;
		private Interpreter.Operand innerValue;

		/// <summary>
		/// An Operand argument is unwrapped to its object first, so the inner operand stores the
		/// raw value rather than another wrapper.
		/// </summary>
		public override void SetValue(object value) {
			Interpreter.Operand operand = value as Interpreter.Operand;

			if (operand != null) {
				value = operand.GetObject();
			}

			innerValue.SetValue(value);
		}

		public override object GetObject() {
			return innerValue.GetObject();
		}

		public override Interpreter.Operand GetSelf() {
			return this;
		}

		/// <summary>
		/// This returns a Handle around the Type object itself, not a default instance of that
		/// type.
		/// </summary>
		public override Interpreter.Operand ToDefault() {
			return new Interpreter.Handle(targetType);
		}

		public TypedValue(Interpreter.Operand value, global::System.Type type) {
			innerValue = value;
			targetType = type;
		}
	}

	private sealed partial class CharValue : Interpreter.PrimitiveValue {
		private char charValue;
	}
}

/*
 * Provides interpreter operands that hold or reach a value in three ways. ByRefBox reads and
 * writes a value of a stored element type at a raw unmanaged address. PinnedAccessor keeps a
 * pinned GCHandle on its target so the target's address stays fixed. FloatValue holds a float and
 * converts it to other numeric types with C# casts. The shared Operand.PointerSize decides whether
 * pointer-sized reads use 32 or 64 bits. Copies made by CreateAccessor differ: ByRefBox copies
 * share one address, while PinnedAccessor copies each hold their own handle, which
 * ReleaseResources frees.
 */
using System;
using System.Collections.Concurrent;
using System.Runtime.InteropServices;

public partial class Interpreter {
	private sealed partial class ByRefBox : Operand {
		private static readonly ConcurrentDictionary<Type, PointerCopier> delegateCache = new ConcurrentDictionary<Type, PointerCopier>();

		/// <summary>
		/// The type argument is cast to Type, so passing any other object throws
		/// InvalidCastException.
		/// </summary>
		public ByRefBox(object type, IntPtr pointer) {
			elementType = (Type)type;
			address = pointer;
		}

		public override object GetValue() {
			// Primitives other than IntPtr and UIntPtr take the typed switch below, at their managed
			// size: the marshaller would take a char as one byte and a bool as four.
			if (elementType.IsValueType && (!elementType.IsPrimitive || Type.GetTypeCode(elementType) == TypeCode.Object)) {
				return Marshal.PtrToStructure(address, elementType);
			}
			// Each case reads exactly the element's size. Unsigned cases reuse the signed read and
			// keep its bits, so bytes FF FF read as Int16 -1 and cast to ushort give 65535.
			// Reference types such as string land in default and throw.
			switch (Type.GetTypeCode(elementType)) {
			case TypeCode.Boolean:
				return Marshal.ReadByte(address) != 0;
			case TypeCode.Char:
				return (char)Marshal.ReadInt16(address);
			case TypeCode.SByte:
				return (sbyte)Marshal.ReadByte(address);
			case TypeCode.Byte:
				return Marshal.ReadByte(address);
			case TypeCode.Int16:
				return Marshal.ReadInt16(address);
			case TypeCode.UInt16:
				return (ushort)Marshal.ReadInt16(address);
			case TypeCode.Int32:
				return Marshal.ReadInt32(address);
			case TypeCode.UInt32:
				return (uint)Marshal.ReadInt32(address);
			case TypeCode.Int64:
				return Marshal.ReadInt64(address);
			case TypeCode.UInt64:
				return (ulong)Marshal.ReadInt64(address);
			case TypeCode.Single:
				return Marshal.PtrToStructure<float>(address);
			case TypeCode.Double:
				return Marshal.PtrToStructure<double>(address);
			default:
				throw new ArgumentException();
			}
		}

		public override Operand CreateAccessor() {
			// The copy points at the same address, so a write through either box is seen by both,
			// and neither box frees the memory.
			return new ByRefBox(elementType, address);
		}

		/// <summary>
		/// These As* readers read their own width at address whatever elementType is, so AsLong on
		/// an Int32 element reads 8 bytes.
		/// </summary>
		public override float AsSingle() {
			return Marshal.PtrToStructure<float>(address);
		}

		public override sbyte AsSByte() {
			return (sbyte)Marshal.ReadByte(address);
		}

		public override nuint AsNUInt() {
			// A PointerSize of 4 selects a 32-bit read. Any other size reads 64 bits.
			if (Operand.PointerSize == 4) {
				return new UIntPtr((uint)Marshal.ReadInt32(address));
			}
			return new UIntPtr((ulong)Marshal.ReadInt64(address));
		}

		public override ushort AsUShort() {
			return (ushort)Marshal.ReadInt16(address);
		}

		public override double AsDouble() {
			return Marshal.PtrToStructure<double>(address);
		}

		public override IntPtr AsIntPtr() {
			if (Operand.PointerSize != 4) {
				return new IntPtr(Marshal.ReadInt64(address));
			}
			return new IntPtr(Marshal.ReadInt32(address));
		}

		public override long AsLong() {
			return Marshal.ReadInt64(address);
		}

		public override unsafe void SetValue(object value) {
			Operand operand = value as Operand;
			if (operand != null) {
				// An Operand is first converted to elementType, so an operand of another kind
				// arrives as the element's managed type before the switch converts it.
				value = operand.WrapAs(elementType).GetValue();
			}
			if (elementType.IsValueType && (!elementType.IsPrimitive || Type.GetTypeCode(elementType) == TypeCode.Object)) {
				// The false argument means the old contents at address are overwritten without
				// being released first.
				Marshal.StructureToPtr(value, address, false);
				return;
			}
			switch (Type.GetTypeCode(elementType)) {
			case TypeCode.Boolean:
				// True is stored as the single byte 1. GetValue treats any nonzero byte as true.
				Marshal.WriteByte(address, Convert.ToBoolean(value) ? (byte)1 : (byte)0);
				return;
			case TypeCode.Char:
				Marshal.WriteInt16(address, Convert.ToChar(value));
				return;
			case TypeCode.SByte:
				// Convert checks the range before the cast keeps the bits, so Convert.ToByte(300)
				// throws OverflowException, while ushort 65535 is written as short -1, bytes FF
				// FF.
				Marshal.WriteByte(address, (byte)Convert.ToSByte(value));
				return;
			case TypeCode.Byte:
				Marshal.WriteByte(address, Convert.ToByte(value));
				return;
			case TypeCode.Int16:
				Marshal.WriteInt16(address, Convert.ToInt16(value));
				return;
			case TypeCode.UInt16:
				Marshal.WriteInt16(address, (short)Convert.ToUInt16(value));
				return;
			case TypeCode.Int32:
				Marshal.WriteInt32(address, Convert.ToInt32(value));
				return;
			case TypeCode.UInt32:
				Marshal.WriteInt32(address, (int)Convert.ToUInt32(value));
				return;
			case TypeCode.Int64:
				Marshal.WriteInt64(address, Convert.ToInt64(value));
				return;
			case TypeCode.UInt64:
				Marshal.WriteInt64(address, (long)Convert.ToUInt64(value));
				return;
			case TypeCode.Single:
				*(float*)(void*)address = Convert.ToSingle(value);
				return;
			case TypeCode.Double:
				*(double*)(void*)address = Convert.ToDouble(value);
				return;
			default:
				throw new ArgumentException();
			}
		}

		public override ulong AsULong() {
			return (ulong)Marshal.ReadInt64(address);
		}

		public override int AsInt() {
			return Marshal.ReadInt32(address);
		}

		public override short AsInt16() {
			return Marshal.ReadInt16(address);
		}

		public override uint AsUInt32() {
			return (uint)Marshal.ReadInt32(address);
		}

		public override byte AsByte() {
			return Marshal.ReadByte(address);
		}

		internal unsafe delegate void PointerCopier(void* p0, void* p1);
	}

	private sealed class PinnedAccessor : Handle {
		/// <summary>
		/// Stays unallocated until SetValue pins a non-null target. Until then, AsIntPtr throws
		/// InvalidOperationException from AddrOfPinnedObject.
		/// </summary>
		private GCHandle pinHandle;

		public PinnedAccessor(object target)
			: base(target) {
		}

		private PinnedAccessor(object target, GCHandle handle)
			: base(target) {
			pinHandle = handle;
		}

		/// <summary>
		/// A pinned target is pinned again for the copy, so releasing either one leaves the other's
		/// handle and address valid.
		/// </summary>
		public override Operand CreateAccessor() {
			object target = GetValue();
			// An unpinned source passes its unallocated handle, so the copy also starts unpinned.
			return new PinnedAccessor(target, pinHandle.IsAllocated ? GCHandle.Alloc(target, GCHandleType.Pinned) : pinHandle);
		}

		public override IntPtr AsIntPtr() {
			return pinHandle.AddrOfPinnedObject();
		}

		public override void ReleaseResources() {
			// GCHandle is a struct held in this field, so after Free IsAllocated is false, and a
			// second release does nothing.
			if (pinHandle.IsAllocated) {
				pinHandle.Free();
			}
		}

		public override unsafe nuint AsNUInt() {
			return new UIntPtr(AsIntPtr().ToPointer());
		}

		public override void SetValue(object value) {
			// The base stores the value first, so GetValue below returns the new target. The old
			// pin is freed before the new one is taken. A null target is left unpinned.
			base.SetValue(value);
			if (pinHandle.IsAllocated) {
				pinHandle.Free();
			}
			object target = GetValue();
			if (target != null) {
				pinHandle = GCHandle.Alloc(target, GCHandleType.Pinned);
			}
		}
	}

	private sealed partial class FloatValue : NumericAccessor {
		/// <summary>
		/// Conversions use C# casts, which truncate toward zero, so 3.9f gives 3 from AsInt and
		/// AsByte.
		/// </summary>
		private float value;

		public override object GetValue() {
			return value;
		}

		public override Operand CreateAccessor() {
			return new FloatValue(value);
		}

		public override char AsChar() {
			// The float is first cast to ushort and then to char, so 65.7f becomes 'A'.
			return (char)(ushort)value;
		}

		public override double AsDouble() {
			return value;
		}

		public override float AsSingle() {
			return value;
		}

		public override sbyte AsSByte() {
			return (sbyte)value;
		}

		public override nuint AsNUInt() {
			if (Operand.PointerSize != 4) {
				return new UIntPtr((ulong)value);
			}
			return new UIntPtr((uint)value);
		}

		public override ushort AsUShort() {
			return (ushort)value;
		}

		public override IntPtr AsIntPtr() {
			if (Operand.PointerSize != 4) {
				return new IntPtr((long)value);
			}
			return new IntPtr((int)value);
		}

		public override long AsLong() {
			return (long)value;
		}

		public override void SetValue(object source) {
			Operand operand = source as Operand;
			if (operand != null) {
				// An Operand supplies its own float through AsSingle. Any other object goes
				// through Convert.ToSingle, which returns 0 for null.
				value = operand.AsSingle();
			} else {
				value = Convert.ToSingle(source);
			}
		}

		public override bool AsBool() {
			// Any nonzero value gives true.
			return Convert.ToBoolean(value);
		}

		public override byte AsByte() {
			return (byte)value;
		}

		public override short AsInt16() {
			return (short)value;
		}

		public override ulong AsULong() {
			return (ulong)value;
		}

		public override int AsInt() {
			return (int)value;
		}

		public override uint AsUInt32() {
			return (uint)value;
		}
	}

	/// <summary>
	/// Members are listed out of numeric order. Each name carries its own value, and None is 0, the
	/// default of an unset field.
	/// </summary>
	private enum ValueKind {
		Value10 = 10,
		Value11 = 11,
		Value9 = 9,
		Value16 = 16,
		Value1 = 1,
		Value5 = 5,
		Value64 = 64,
		Value2 = 2,
		Value7 = 7,
		Value8 = 8,
		Value15 = 15,
		Value32 = 32,
		Value3 = 3,
		Value6 = 6,
		None = 0,
		Value4 = 4
	}

	private interface IBoxedValue {
		void Assign(object value);

		/// <summary>
		/// Takes a raw pointer, so callers must be in an unsafe context.
		/// </summary>
		unsafe void Bind(void* pointer);

		Type GetValueType();

		IBoxedValue Copy();

		object GetValue();
	}

	private delegate void Handler(Interpreter interpreter);

	private delegate void Callback();
}

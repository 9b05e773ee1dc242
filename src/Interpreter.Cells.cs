/*
 * Implements interpreter storage cells. PointerSlot reads and writes a value of a stored Type at a
 * raw address. Handle wraps a managed object and derives runtime handles, array lengths or
 * function pointers from it. Cursor2 keeps a pool of frames beside one current frame, and
 * ForwardingValue passes reads to an inner cell. PointerSlot picks its path from the Type:
 * non-primitive structs and IntPtr/UIntPtr go through the marshaller, and other primitives use
 * typed pointer access. Cursor2 needs Assign before each GetValue, because GetValue consumes and
 * clears the current frame.
 */
using System;
using System.Collections.Concurrent;
using System.Reflection;
using System.Runtime.InteropServices;

public partial class Interpreter
{
    private sealed partial class PointerSlot : Cell
    {
        static PointerSlot()
        {
            // One dictionary, keyed by Type, is shared by every PointerSlot and created once
            // before first use.
            copyActions = new ConcurrentDictionary<Type, CopyAction>();
        }

        public PointerSlot(object type, IntPtr address)
        {
            // The cast throws InvalidCastException when the argument is not a Type, so a slot
            // never holds a non-Type.
            valueType = (Type)type;
            pointer = address;
        }

        public override unsafe object GetBoxedValue()
        {
            // Primitives other than IntPtr and UIntPtr take the typed switch below, at their managed
            // size: the marshaller would take a char as one byte and a bool as four.
            if (valueType.IsValueType && (!valueType.IsPrimitive || Type.GetTypeCode(valueType) == TypeCode.Object))
                return Marshal.PtrToStructure(pointer, valueType);
            // Types that are not value types also reach this switch. A string has TypeCode.String
            // and other classes have TypeCode.Object, so both fall to the default and throw.
            switch (Type.GetTypeCode(valueType))
            {
                case TypeCode.Boolean:
                    return *(bool*)(void*)pointer;
                case TypeCode.Char:
                    // Char is read as two raw bytes and cast, keeping the managed UTF-16 width.
                    return (char)(*(ushort*)(void*)pointer);
                case TypeCode.SByte:
                    return *(sbyte*)(void*)pointer;
                case TypeCode.Byte:
                    return *(byte*)(void*)pointer;
                case TypeCode.Int16:
                    return *(short*)(void*)pointer;
                case TypeCode.UInt16:
                    return *(ushort*)(void*)pointer;
                case TypeCode.Int32:
                    return *(int*)(void*)pointer;
                case TypeCode.UInt32:
                    return *(uint*)(void*)pointer;
                case TypeCode.Int64:
                    return *(long*)(void*)pointer;
                case TypeCode.UInt64:
                    // The bits are read as a long and reinterpreted. A stored -1 comes back as
                    // 18446744073709551615.
                    return (ulong)(*(long*)(void*)pointer);
                case TypeCode.Single:
                    return *(float*)(void*)pointer;
                case TypeCode.Double:
                    return *(double*)(void*)pointer;
                default:
                    throw new ArgumentException();
            }
        }

        public override unsafe void Assign(object value)
        {
            // A cell argument is first converted to this slot's type and unboxed, so one cell can
            // be copied into another of a different type.
            Cell cell = value as Cell;
            if (cell != null)
                value = cell.GetTypedWrapper(valueType).GetBoxedValue();
            if (valueType.IsValueType && (!valueType.IsPrimitive || Type.GetTypeCode(valueType) == TypeCode.Object))
            {
                // The last argument is false, so no old contents at the address are freed before
                // the overwrite.
                Marshal.StructureToPtr(value, pointer, false);
                return;
            }
            switch (Type.GetTypeCode(valueType))
            {
                case TypeCode.Boolean:
                    *(bool*)(void*)pointer = Convert.ToBoolean(value);
                    break;
                case TypeCode.Char:
                    *(char*)(void*)pointer = Convert.ToChar(value);
                    break;
                case TypeCode.SByte:
                    *(sbyte*)(void*)pointer = Convert.ToSByte(value);
                    break;
                case TypeCode.Byte:
                    *(byte*)(void*)pointer = Convert.ToByte(value);
                    break;
                case TypeCode.Int16:
                    *(short*)(void*)pointer = Convert.ToInt16(value);
                    break;
                case TypeCode.UInt16:
                    *(ushort*)(void*)pointer = Convert.ToUInt16(value);
                    break;
                case TypeCode.Int32:
                    *(int*)(void*)pointer = Convert.ToInt32(value);
                    break;
                case TypeCode.UInt32:
                    *(int*)(void*)pointer = (int)Convert.ToUInt32(value);
                    break;
                case TypeCode.Int64:
                    *(long*)(void*)pointer = Convert.ToInt64(value);
                    break;
                case TypeCode.UInt64:
                    *(long*)(void*)pointer = (long)Convert.ToUInt64(value);
                    break;
                case TypeCode.Single:
                    *(float*)(void*)pointer = Convert.ToSingle(value);
                    break;
                case TypeCode.Double:
                    *(double*)(void*)pointer = Convert.ToDouble(value);
                    break;
                default:
                    throw new ArgumentException();
            }
        }

        public override Cell AsAccessor()
        {
            // The new slot aliases the same address, so writes through either slot are seen by
            // both.
            return new PointerSlot(valueType, pointer);
        }

        public override unsafe byte GetByte()
        {
            return *(byte*)(void*)pointer;
        }

        public override unsafe sbyte GetSByte()
        {
            return *(sbyte*)(void*)pointer;
        }

        public override unsafe char GetChar()
        {
            return (char)(*(ushort*)(void*)pointer);
        }

        public override unsafe short GetInt16()
        {
            return *(short*)(void*)pointer;
        }

        public override unsafe ushort GetUInt16()
        {
            return *(ushort*)(void*)pointer;
        }

        public override unsafe IntPtr GetIntPtr()
        {
            long value;
            // When Cell.PointerSize is 4, only four bytes are read and sign-extended into the
            // long. Otherwise all eight bytes are read.
            if (Cell.PointerSize == 4)
                value = *(int*)(void*)pointer;
            else
                value = *(long*)(void*)pointer;
            return new IntPtr(value);
        }

        public override unsafe UIntPtr GetUIntPtr()
        {
            long value;
            if (Cell.PointerSize == 4)
                value = *(uint*)(void*)pointer;
            else
                value = *(long*)(void*)pointer;
            return new UIntPtr((ulong)value);
        }

        public override unsafe int GetInt32()
        {
            return *(int*)(void*)pointer;
        }

        public override unsafe uint GetUInt32()
        {
            return *(uint*)(void*)pointer;
        }

        public override unsafe long GetInt64()
        {
            return *(long*)(void*)pointer;
        }

        public override unsafe ulong GetUInt64()
        {
            return (ulong)(*(long*)(void*)pointer);
        }

        public override unsafe float GetSingle()
        {
            return *(float*)(void*)pointer;
        }

        public override unsafe double GetDouble()
        {
            return *(double*)(void*)pointer;
        }

        private unsafe delegate void CopyAction(void* destination, void* source);
    }

    private class Handle : Cell
    {
        private object target;
        private static ConcurrentDictionary<Type, PointerAction> handleCache = new ConcurrentDictionary<Type, PointerAction>();

        public Handle(object value)
        {
            target = value;
        }

        public override object GetBoxedValue() => target;

        public override Cell AsAccessor()
        {
            return new Handle(target);
        }

        public override Cell GetElementAccessor()
        {
            // The checks do not overlap: a Type is not a MethodBase or FieldInfo. An array yields
            // its element count as a plain value and not a handle.
            if (target is Type type)
                return new Handle(type.TypeHandle);
            if (target is MethodBase method)
                return new Handle(method.MethodHandle);
            if (target is FieldInfo field)
                return new Handle(field.FieldHandle);
            if (target is Array array)
                return new IntValue(array.Length);
            // Any other target, including null, has no element accessor.
            throw new InvalidOperationException();
        }

        public override void Assign(object value)
        {
            Cell cell = value as Cell;
            // A cell argument is unwrapped with no conversion, unlike PointerSlot.Assign. The
            // boxed value replaces the target whatever its type.
            if (cell != null)
                value = cell.GetBoxedValue();
            target = value;
        }

        public override IntPtr GetIntPtr()
        {
            if (target is MethodBase method)
                return method.MethodHandle.GetFunctionPointer();
            throw new InvalidOperationException();
        }

        internal unsafe delegate void PointerAction(void* pointer);
    }

    private sealed class Cursor2 : CursorBase
    {
        private Frame current;
        private Pool<Frame> pool = new Pool<Frame>();

        public override object GetValue()
        {
            int key = current.GetKey();
            // Frames are dropped from the top of the pool while they share the current frame's key
            // and their bvb value is 171 or 226. The loop stops at the first frame that fails
            // either test, or when the pool is empty.
            while (pool.Count() != 0
                && pool.Peek().GetKey() == key
                && ((int)pool.Peek().bvb() == 171 || (int)pool.Peek().bvb() == 226))
            {
                pool.Take();
            }
            int result = current.GetResult();
            // Clearing current means a second GetValue without a new Assign throws a
            // NullReferenceException at GetKey.
            current = null;
            return result;
        }

        public override void SetValue(object value)
        {
        }

        public int CountPending()
        {
            return pool.Count();
        }

        public void Attach(Frame frame)
        {
            // Attach and Rent work on the pool only and never touch current, which is set through
            // Assign.
            pool.Add(frame);
        }

        public Frame Rent()
        {
            return pool.Take();
        }

        public void Assign(Frame frame)
        {
            current = frame;
        }

        public Frame Peek()
        {
            return pool.Peek();
        }

        public Frame GetCurrent()
        {
            return current;
        }
    }

    private partial class ForwardingValue : Cell
    {
        private Cell inner;

        /// <summary>
        /// Each read is forwarded to the inner cell, so the result follows that cell's current
        /// value.
        /// </summary>
        public override object GetBoxedValue() => inner.GetBoxedValue();
    }
}

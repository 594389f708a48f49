// Stand-in for the game server: finds the request and response type of each exchange method.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Reflection.Emit;

namespace GameServer
{
    /// <summary>
    /// The request and response types of each ExchangeMethod, read from the calls
    /// ConvertHelper1.ExchangeData&lt;TReq, TRes&gt;(Mono, ExchangeMethod.X, ...) in the IL of Cmds1.
    /// </summary>
    public static class ExchangeTypes
    {
        private static readonly Dictionary<short, OpCode> opCodes = typeof(OpCodes)
            .GetFields(BindingFlags.Public | BindingFlags.Static)
            .Select(f => (OpCode)f.GetValue(null))
            .ToDictionary(o => o.Value);

        public static Dictionary<ExchangeMethod, Type[]> Read()
        {
            Dictionary<ExchangeMethod, Type[]> types = new Dictionary<ExchangeMethod, Type[]>();
            const BindingFlags all = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Static | BindingFlags.Instance | BindingFlags.DeclaredOnly;
            Type cmds = typeof(Cmds1);
            IEnumerable<Type> owners = new[] { cmds }.Concat(cmds.GetNestedTypes(BindingFlags.NonPublic | BindingFlags.Public));
            foreach (MethodInfo method in owners.SelectMany(t => t.GetMethods(all)))
            {
                byte[] il = method.GetMethodBody()?.GetILAsByteArray();
                if (il != null)
                {
                    Scan(method.Module, il, types);
                }
            }
            return types;
        }

        // Walks the instructions: the first int constant after the call of Cmds1.get_Mono is the
        // ExchangeMethod, and the next call of ExchangeData carries the two types.
        private static void Scan(Module module, byte[] il, Dictionary<ExchangeMethod, Type[]> types)
        {
            bool afterMono = false;
            int? method = null;
            int i = 0;
            while (i < il.Length)
            {
                short value = il[i] == 0xFE ? unchecked((short)(0xFE00 | il[i + 1])) : il[i];
                i += il[i] == 0xFE ? 2 : 1;
                OpCode op = opCodes[value];
                int operandAt = i;
                i += OperandSize(op, il, i);

                if (op == OpCodes.Call || op == OpCodes.Callvirt)
                {
                    MethodBase called = module.ResolveMethod(BitConverter.ToInt32(il, operandAt));
                    if (called.Name == "get_Mono" && called.DeclaringType == typeof(Cmds1))
                    {
                        afterMono = true;
                    }
                    else if (called.Name == "ExchangeData" && called.DeclaringType == typeof(ConvertHelper1) && method != null)
                    {
                        types[(ExchangeMethod)method.Value] = called.GetGenericArguments();
                        method = null;
                    }
                }
                else if (afterMono && IntConstant(op, il, operandAt) is int constant)
                {
                    method = constant;
                    afterMono = false;
                }
            }
        }

        private static int? IntConstant(OpCode op, byte[] il, int at)
        {
            if (op.Value >= OpCodes.Ldc_I4_M1.Value && op.Value <= OpCodes.Ldc_I4_8.Value)
            {
                return op.Value - OpCodes.Ldc_I4_0.Value;
            }
            if (op == OpCodes.Ldc_I4_S)
            {
                return (sbyte)il[at];
            }
            if (op == OpCodes.Ldc_I4)
            {
                return BitConverter.ToInt32(il, at);
            }
            return null;
        }

        private static int OperandSize(OpCode op, byte[] il, int at)
        {
            switch (op.OperandType)
            {
                case OperandType.InlineNone:
                    return 0;
                case OperandType.ShortInlineBrTarget:
                case OperandType.ShortInlineI:
                case OperandType.ShortInlineVar:
                    return 1;
                case OperandType.InlineVar:
                    return 2;
                case OperandType.InlineI8:
                case OperandType.InlineR:
                    return 8;
                case OperandType.InlineSwitch:
                    return 4 + 4 * BitConverter.ToInt32(il, at);
                default:
                    return 4;
            }
        }
    }
}

// Stand-in for the PILOT PLC runtime: the runtime's part for one block of 004_WAVE7949338.
// It creates the block, runs its Init, sets its VAR_INPUTs, runs its cycles (TASK.PROLOG, Exec,
// TASK.EPILOG) and prints its VAR_OUTPUTs after each cycle.
// Usage: PilotRun <block> <cycles> [input=value ...]     e.g. PilotRun countUp 6 Inc=true n=3
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using Pilot.Iec61131;
using PILOT_RT;

static class Program
{
    static int Main(string[] args)
    {
        if (args.Length < 2)
        {
            Console.Error.WriteLine("usage: PilotRun <block> <cycles> [input=value ...]");
            return 2;
        }
        Type type = typeof(WAVE_7949_3_3_8.countUp).Assembly.GetType("WAVE_7949_3_3_8." + args[0]);
        MethodInfo init = type?.GetMethod("Init", Type.EmptyTypes), exec = type?.GetMethod("Exec", Type.EmptyTypes);
        if (init == null || exec == null)
        {
            Console.Error.WriteLine(type == null ? "no block " + args[0] : args[0] + " has no " + (exec == null ? "Exec" : "Init"));
            return 2;
        }
        if (!int.TryParse(args[1], out int cycles))
        {
            Console.Error.WriteLine("cycles " + args[1] + " is not a number");
            return 2;
        }
        object block = Activator.CreateInstance(type);
        init.Invoke(block, null);
        foreach (string arg in args.Skip(2))
        {
            string[] kv = arg.Split(new[] { '=' }, 2);
            FieldInfo input = type.GetField(kv[0]);
            if (input?.GetCustomAttribute<VAR_INPUTAttribute>() == null || kv.Length < 2)
            {
                Console.Error.WriteLine(kv.Length < 2 ? arg + " has no =value" : args[0] + " has no input " + kv[0]);
                return 2;
            }
            try
            {
                input.SetValue(block, Convert.ChangeType(kv[1], input.FieldType, CultureInfo.InvariantCulture));
            }
            catch (Exception e) when (e is FormatException || e is InvalidCastException || e is OverflowException)
            {
                Console.Error.WriteLine(kv[0] + ": " + kv[1] + " is not a " + input.FieldType.Name);
                return 2;
            }
        }
        FieldInfo[] outputs = type.GetFields().Where(f => f.GetCustomAttribute<VAR_OUTPUTAttribute>() != null).ToArray();
        for (int cycle = 1; cycle <= cycles; cycle++)
        {
            TASK.PROLOG(block);
            exec.Invoke(block, null);
            TASK.EPILOG(block);
            Console.WriteLine("cycle " + cycle + ": " + string.Join(" ", outputs.Select(f => f.Name + "=" + f.GetValue(block))));
        }
        return 0;
    }
}

// Stand-in for the Benchy profiler plug-in that USTest calls: Begin and End measure the time between them,
// kept per name (the plug-in itself cannot be had here; it showed these figures in its own window).
using System.Collections.Generic;
using System.Diagnostics;

public static class Benchy
{
	static readonly Dictionary<string, Stack<long>> open = new Dictionary<string, Stack<long>>();
	internal static readonly Dictionary<string, double> totalMilliseconds = new Dictionary<string, double>();

	public static void Begin(string name)
	{
		if (!open.TryGetValue(name, out Stack<long> starts)) open[name] = starts = new Stack<long>();
		starts.Push(Stopwatch.GetTimestamp());
	}

	public static void End(string name)
	{
		if (!open.TryGetValue(name, out Stack<long> starts) || starts.Count == 0) return;
		double ms = (Stopwatch.GetTimestamp() - starts.Pop()) * 1000.0 / Stopwatch.Frequency;
		totalMilliseconds[name] = (totalMilliseconds.TryGetValue(name, out double t) ? t : 0) + ms;
	}
}

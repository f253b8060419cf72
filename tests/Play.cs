// Runs the Player as a user would: options and timed input lines in, the log and dumps out.
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class Run
{
	public string Out, Data;
	public Run(string input, params string[] args)
	{
		int d = Array.IndexOf(args, "--data");
		Data = d >= 0 ? args[d + 1] : Directory.CreateTempSubdirectory("player-").FullName;
		string file = Path.Combine(Data, "input.txt");
		File.WriteAllText(file, input.Replace("; ", "\n"));
		StringWriter w = new StringWriter();
		Program.Run(args.Concat(new[] { "--data", Data, "--input", file }).ToArray(), w);
		Out = w.ToString();
	}
	public string File_(string path) { return Path.Combine(Data, path); }
	// The dump taken at time t (as the log prints it, e.g. "5.50"), up to the next dump; the last dump.
	public string At(string t) { string s = Out.Substring(Out.IndexOf("== dump at " + t)); int e = s.IndexOf("== dump", 5); return e < 0 ? s : s.Substring(0, e); }
	public string Last { get { return Out.Substring(Out.LastIndexOf("== dump")); } }
	public Run Has(params string[] parts) { foreach (string p in parts) Assert.Contains(p, Out); return this; }
	public Run Lacks(params string[] parts) { foreach (string p in parts) Assert.DoesNotContain(p, Out); return this; }
}

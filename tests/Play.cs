using System;
using System.IO;
using UnityEngine;
using Xunit;

// The game keeps its state in statics, so its tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Starts the game as the start program does, on this test's own save file.</summary>
public abstract class Play : IDisposable
{
	readonly StringWriter output = new StringWriter();
	readonly TextWriter console = Console.Out;
	protected readonly string prefs = Path.GetTempFileName();
	Game game;

	protected Play() { Console.SetOut(output); }

	public void Dispose()
	{
		Console.SetOut(console);
		File.Delete(prefs);
	}

	// What the game printed: the ad service's lines and what show answered.
	protected string Out => output.ToString();

	protected void Start(params string[] saved)
	{
		if (saved.Length > 0) File.WriteAllLines(prefs, saved);
		Quan_Ju.bool_声音开启 = true;
		Quan_Ju.bool_重力开启 = false;
		game = new Game(prefs);
	}

	protected void Menu(params string[] saved)
	{
		Start(saved);
		Do("wait 1.2");
	}

	// Into a battle scene with card 0's tank, as the menu leaves the choice for that level.
	protected void Battle(int level, params string[] saved)
	{
		Start(saved);
		Quan_Ju.enum_所选坦克 = ENUM_所选坦克.T_01;
		Quan_Ju.int_所选关卡ID = level - 1;
		Engine.Load(level);
		Do("wait 0.1");
	}

	protected void Do(string commands) => game.Do(commands);
	protected static GameObject Obj(string name) => Game.Find(name);
	protected static T Get<T>(string name) where T : class => Obj(name).GetComponent<T>();
	protected static string Text(string name) => Get<TextMesh>(name).text;
	protected static WF_Tan_Ke Tank => WF_Tan_Ke.this_我方坦克;
}

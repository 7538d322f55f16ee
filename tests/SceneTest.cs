using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

// The scene and the clock are global.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts from the example's scene, as the program joins it, and drives it as its commands do.
public abstract class SceneTest
{
	protected readonly Dictionary<string, GameObject> scene;

	protected SceneTest()
	{
		Host.Reset();
		scene = Scene.Build();
	}

	protected void Run(string line)
	{
		Assert.Null(Program.Run(scene, line));
	}

	protected T Get<T>(string name)
	{
		return scene[name].GetComponent<T>();
	}

	protected static int Clones(string prefab)
	{
		return Host.objects.Count(o => o.name == prefab + "(Clone)");
	}
}

// What a game's enemy script would do with the ApplyDamage message.
public class DamageTaken : MonoBehaviour
{
	public float total;

	void ApplyDamage(float damage)
	{
		total += damage;
	}
}

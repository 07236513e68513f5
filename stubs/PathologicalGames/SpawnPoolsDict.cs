// Stands in for the part of PathologicalGames PoolManager that the two PoolManager files kept in
// src/ need: the pools dictionary, keyed by pool name.
using System.Collections.Generic;
using UnityEngine;

namespace PathologicalGames
{
	public class SpawnPoolsDict : Dictionary<string, MonoBehaviour>
	{
	}
}

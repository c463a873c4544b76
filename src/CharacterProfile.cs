/*
 * An unchangeable name and health pair, set once in the constructor and read through getters.
 */
using UnityEngine;

public class CharacterProfile {
	private string _name;
	private int _health;

	public string Name {
		get { return _name; }
    }
    public int Health
    {
        get { return _health; }
    }

    public CharacterProfile(string name, int health) {
		_name = name;
		_health = health;
	}
}

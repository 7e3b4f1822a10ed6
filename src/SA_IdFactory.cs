/*
 * Issues increasing integer ids kept in PlayerPrefs and random eight-character strings of
 * uppercase letters and digits.
 */
using UnityEngine;

using System;
using System.Linq;

public class SA_IdFactory {

	private const string PP_ID_KEY = "SA_IdFactory_Key";


	public static int NextId {
		get {
			// The first read returns 1. Each later read returns the stored value plus one and
			// saves it, so ids continue 1, 2, 3 across sessions.
			int id = 1;

			if(PlayerPrefs.HasKey(PP_ID_KEY)) {
				id =  PlayerPrefs.GetInt(PP_ID_KEY);
				id++;
			}


			PlayerPrefs.SetInt(PP_ID_KEY, id);

			return id;

		}
	}

	private static System.Random random = new System.Random();

	public static string RandomString {
		get {
			const string chars = "ABCDEFGHIJKLMNOPQRSTUVWXYZ0123456789";
			var result = new string(Enumerable.Repeat(chars, 8).Select(s => s[random.Next(s.Length)]).ToArray());

			return result;
		}
	}




}

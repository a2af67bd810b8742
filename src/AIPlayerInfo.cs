/*
 * Two static tables of opponent names, one male and one female. AllGameOver picks the table by
 * GameData.readIsBoyPlaying and reads the entry at GameData.readCurrentAINumber, so both tables
 * share one index.
 */
using UnityEngine;

/// <summary>
/// Names of the 32 players, indexed like their faces (Texture/Players/Man|Girl/(i+1)) and the
/// ranking. The names are invented.
/// </summary>
public class AIPlayerInfo {

	/// <summary>
	/// The array size is GlobalDefine.AI_NUMBER, so C# needs exactly that many names here or the
	/// build fails. Adding an opponent means changing that constant and both tables together.
	/// </summary>
	public static string[] AI_Man_Name = new string[GlobalDefine.AI_NUMBER] {
		"Adam Fenwick",		"Brian Holloway",	"Carl Whitmore",	"Daniel Rook",
		"Edward Lanning",	"Frank Mercer",		"George Talbot",	"Henry Ashby",
		"Ian Calloway",		"Jack Penrose",		"Kevin Marsh",		"Leo Hartley",
		"Martin Osgood",	"Nathan Pryce",		"Oscar Quill",		"Paul Renwick",
		"Quentin Sayer",	"Robert Tindall",	"Samuel Upton",		"Thomas Vance",
		"Victor Wade",		"Walter Yates",		"Alan Brooker",		"Colin Draper",
		"Dennis Everly",	"Felix Garner",		"Gordon Hume",		"Harold Ingram",
		"Lewis Jarvis",		"Morris Kendal",	"Neil Lowry",		"Philip Norcott",
	};

	/// <summary>
	/// This table is read instead of AI_Man_Name when GameData.readIsBoyPlaying is false, with the
	/// same index.
	/// </summary>
	public static string[] AI_Girl_Name = new string[GlobalDefine.AI_NUMBER] {
		"Alice Barrow",		"Beth Colby",		"Clara Dunmore",	"Diana Ellison",
		"Emma Farley",		"Fiona Gale",		"Grace Hadley",		"Helen Irwin",
		"Irene Jessop",		"Julia Kerr",		"Karen Lyle",		"Laura Maddox",
		"Maria Nolan",		"Nina Orchard",		"Olivia Pratt",		"Paula Quinlan",
		"Rachel Stowe",		"Sarah Thorne",		"Tina Underwood",	"Vera Winslow",
		"Wendy Yardley",	"Amy Bramley",		"Carol Denholm",	"Doris Eastwood",
		"Eva Fairbank",		"Flora Goodwin",	"Hannah Lockett",	"Ivy Mallory",
		"Jane Norwood",		"Kate Oakley",		"Lucy Pemberton",	"Mary Rowntree",
	};
}

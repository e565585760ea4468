/*
 * Turns a word ID and a Languages value into display text from one fixed table. Each ID maps to an
 * array whose positions follow the Languages enum, Spanish at 0 and English at 1, so a new
 * language needs a text at its enum value in every row. The class derives from
 * Singleton<LanguageManager>, so callers share one instance made on first use, and the table is
 * built once for it. IDs must match exactly, case included.
 */
using System.Collections.Generic;

namespace AutoLocalization
{
    /// <summary>
    /// The text of each word ID in each language. CameraInteract puts the "press" text before each
    /// prompt.
    /// </summary>
    public class LanguageManager : Singleton<LanguageManager>
    {
        // Texts in the order of Languages: Spanish, then English.
        readonly Dictionary<string, string[]> words = new Dictionary<string, string[]>
        {
            { "press", new[] { "Pulsa E para ", "Press E to " } },
            { "open/close the door", new[] { "abrir/cerrar la puerta", "open/close the door" } },
            { "turn off the light", new[] { "apagar la luz", "turn off the light" } },
            { "turn on the light", new[] { "encender la luz", "turn on the light" } },
            { "turn on the generator", new[] { "encender el generador", "turn on the generator" } },
            { "take the knife", new[] { "tomar el cuchillo", "take the knife" } },
            { "take the backpack", new[] { "tomar la mochila", "take the backpack" } },
            { "take the key", new[] { "tomar la llave", "take the key" } },
            { "open drawer", new[] { "abrir el cajón", "open the drawer" } },
            { "chest interact", new[] { "abrir/cerrar el baúl", "open/close the chest" } },
            { "see note", new[] { "leer la nota", "read the note" } },
            { "take axe", new[] { "tomar el hacha", "take the axe" } },
            { "take can", new[] { "tomar el bidón de gasolina", "take the gasoline can" } },
            { "take lighter", new[] { "tomar el encendedor", "take the lighter" } },
            { "spray zone", new[] { "rociar gasolina", "spray gasoline" } },
            { "special key", new[] { "Necesitas la llave especial", "You need the special key" } },
            { "with you", new[] { "Hay alguien en la casa contigo", "Someone is in the house with you" } },
            { "generator", new[] { "Enciende el generador", "Turn on the generator" } },
            { "find keys", new[] { "Encuentra las llaves", "Find the keys" } },
            { "doors", new[] { "Cierra todas las puertas y ventanas", "Close all the doors and windows" } },
            { "knife", new[] { "Busca un cuchillo", "Find a knife" } },
            { "backpack", new[] { "Busca tu mochila", "Find your backpack" } },
            { "get out", new[] { "¡Sal de la casa!", "Get out of the house!" } },
            { "find can", new[] { "Busca el bidón de gasolina", "Find the gasoline can" } },
            { "fire house", new[] { "Lanza el encendedor y quema la casa", "Throw the lighter and burn the house" } },
            { "spray gas", new[] { "Rocía gasolina por la casa", "Spray gasoline around the house" } },
            { "hide", new[] { "Escóndete", "Hide" } },
            { "run", new[] { "¡Corre!", "Run!" } },
            { "play", new[] { "Jugar", "Play" } },
            { "quit", new[] { "Salir", "Quit" } },
        };

        /// <summary>
        /// An ID that the table lacks comes back as it is.
        /// </summary>
        public string GetMeaning(string wordID, Languages language)
        {
            string[] texts;
            // The ID is looked up, then its texts are indexed by the enum value:
            // GetMeaning("play", Languages.English) gives "Play", and an unknown "exit" gives
            // "exit". Every row holds two texts, so only the values 0 and 1 index into them.
            return words.TryGetValue(wordID, out texts) ? texts[(int)language] : wordID;
        }
    }
}

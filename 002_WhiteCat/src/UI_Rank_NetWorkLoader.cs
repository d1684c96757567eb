/*
 * A component whose two private parse methods, one for JSON text and one for XML text, have empty
 * bodies.
 */
using UnityEngine;

public class UI_Rank_NetWorkLoader : MonoBehaviour
{

    private void ParseJson(string json)
    {
    }

    private void ParseXml(string xml)
    {
    }
}

/*
 * Text component of the chat lines. The chat window sets its text (which may hold emoticon tags
 * such as <BQ=900>) and color as on any Text.
 */
using UnityEngine.UI;

public class GalsavikRichText : Text
{
}

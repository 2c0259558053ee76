/*
 * Declares a void callback type taking one LetterView.
 */
namespace Words
{
	public delegate void TryCompleteDelegate(LetterView letter);
}

/* Stand-in for the one Windows User32 call the library makes (NumberPad's HideCaret), which
 * Mono on Linux does not provide. There is no Windows caret here to hide, so it reports that
 * nothing was hidden, as HideCaret does when it fails. */
int HideCaret(void *hWnd)
{
	(void)hWnd;
	return 0;
}

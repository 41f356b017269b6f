/* Stand-in for the device's coredll.dll, mapped in by the <dllmap> in src/App.config. Only the two calls the
   program makes (InputModeHandler.SetInputMode) are here. This machine has no input modes: the focused window
   is reported as none and the message is accepted and ignored. */
int GetFocus(void)
{
    return 0;
}

int SendMessage(int hWnd, unsigned int wMsg, unsigned int wParam, unsigned int lParam)
{
    return 0;
}

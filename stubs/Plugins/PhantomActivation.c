/* Stand-in for the native PhantomActivation licence library. There is no licence server here,
   so ownership is never verified: every check is refused. */

int VerifyOwnership(const char *code, const char *title)
{
	(void)code;
	(void)title;
	return 0;
}

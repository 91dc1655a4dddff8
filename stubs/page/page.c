/*
 * Stand-in for the WebGL page that hosts the game: the functions that the game imports from
 * "__Internal" (its browser plug-in and web ad SDK). Each hands its call to the managed class
 * Page (Page.cs), which does what the browser and the ad SDK would.
 */
typedef int (*page_handler)(int call, int number, const char *a, const char *b, const char *c);

static page_handler handler;

void PageOpen(page_handler h)
{
    handler = h;
}

void BrowserMonitor(void)
{
    handler(0, 0, 0, 0, 0);
}

void externStartup(int channel, const char *config)
{
    handler(1, channel, config, 0, 0);
}

void externShowInterstitial(void)
{
    handler(2, 0, 0, 0, 0);
}

void externShowReward(void)
{
    handler(3, 0, 0, 0, 0);
}

void externForgames(void)
{
    handler(4, 0, 0, 0, 0);
}

void externNavigate(const char *screenName, const char *buttonName, const char *gameId)
{
    handler(5, 0, screenName, buttonName, gameId);
}

int externGetAdPlatformType(void)
{
    return handler(6, 0, 0, 0, 0);
}

int externCanShowReward(void)
{
    return handler(7, 0, 0, 0, 0);
}

using System;

namespace GooglePlayGames
{
    // Used to apply the progress to using the ReportProgress method.
    internal delegate void ReportProgress(string id, double progress,
        Action<bool> callback);
}

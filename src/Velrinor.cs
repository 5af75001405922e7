/*
 * Keeps one persistent Unity component that talks to a remote score service. Every request is a
 * JSON string built by concatenation and posted as the single form field "request". Start reads a
 * device id and runs a device check; a reply with code "0000" supplies the player's name and
 * email, marks the leaderboard initialized and submits the stored best score once. SubmitScore,
 * fetchScore and fetchNextScore set shared static state, such as the board id and the rank window,
 * and then start a coroutine. Each coroutine parses its reply through the data classes below and
 * writes rows into a LeaderboardScreen. Until initialization succeeds, those three entry points
 * call Start again and send nothing.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Security.Cryptography.X509Certificates;
using UnityEngine;
using UnityEngine.UI;

public class VelrinorBoard : MonoBehaviour
{
    /// <summary>
    /// Stays empty until Start reads it. updateNameEmailId, SubmitScore, fetchScore and
    /// fetchNextScore send no request while it is null or empty.
    /// </summary>
    public static string deviceId = string.Empty;
    /// <summary>
    /// Set to true only when a "0000" reply carries a user name or a non-empty email list. It is
    /// never reset, so once set it holds for the rest of the run.
    /// </summary>
    public static bool initializedLeaderboard;

    /// <summary>
    /// Sent as "gameid" and also used as the prefix of "request_id". Most requests append
    /// leaderBoard + 1, so board 0 gives Gameid followed by "1".
    /// </summary>
    public static string Gameid = "YOUR_GAME_ID";

    /// <summary>
    /// Each endpoint path is appended to this value and passed through Uri. A malformed result
    /// throws UriFormatException, which the caller's try block absorbs, so no request is sent.
    /// </summary>
    public static string baseUrl = "https://scores.example/board";
    /// <summary>
    /// Holds the rank shown in the last row of the most recent page, and -1 after a reset. Forward
    /// paging in fetchNextScore starts one rank above it.
    /// </summary>
    public static int maxPlayerIndex = -1;
    /// <summary>
    /// Holds the rank shown in the first row of the most recent page. Backward paging ends one rank
    /// below it, and the value 1 marks the first page in the fetch coroutines.
    /// </summary>
    public static int minPlayerIndex = 0;
    
    /// <summary>
    /// Static, so InitStart submits bestScore at most once per run, even when Start runs many
    /// times.
    /// </summary>
    public static bool sentHighScoreToServer;
    /// <summary>
    /// Holds the submitted score after it is scaled by 100. The request sends it truncated to an
    /// int.
    /// </summary>
    public float currentScore;
    public static float bestScore;

    public static string EmailId = string.Empty;

    public static string PlayerName = string.Empty;

    /// <summary>
    /// Board 0 uses the first rank statics (Chase, board 1); any other value uses the second
    /// (Pursuit, board 2).
    /// </summary>
    public int leaderBoard = 0;
    /// <summary>
    /// Inclusive rank window that fetchNextScore computes and startFetchNextScore sends as
    /// startingrank and endingrank.
    /// </summary>
    public static int minrank;
    public static int maxrank = 5;
    /// <summary>
    /// Last daily rank text seen for board 0. Empty means no earlier rank exists, so the first
    /// reply shows a change of 0. The text before its first '/' must parse as an int.
    /// </summary>
    public static string prevRankChase = string.Empty;
    public static string prevRankPursuit = string.Empty;
    /// <summary>
    /// Global rank text from the last submit for board 0, with backslashes removed. The same
    /// applies to board 2 on the next line.
    /// </summary>
    public static string globalLeaderBoard1Rank = string.Empty;
    public static string globalLeaderBoard2Rank = string.Empty;
    public LeaderboardScreen leaderboardScreen;
    /// <summary>
    /// Daily rank text of the current reply. startFetchNextScore reuses it when it shows the
    /// player's own row on the first page.
    /// </summary>
    public string dailyRank = string.Empty;
    /// <summary>
    /// Previous daily rank minus current daily rank. For example, 12 then 9 gives 3.
    /// startFetchNextScore reuses it to redraw the change marker.
    /// </summary>
    public int rankDailyDifference = 0;
    public static bool calledInitStart;

    /// <summary>
    /// Set by Awake to the first component created. Later copies destroy themselves.
    /// </summary>
    public static VelrinorBoard instance;

    /// <summary>
    /// Unity calls this, and the public request methods call it again while initialization is
    /// pending. If getDeviceId or the Uri throws, deviceId is left empty, so later requests are
    /// skipped.
    /// </summary>
    void Start()
    {
        try
        {
            deviceId = gamePrefOldAndroid.getDeviceId();
            Uri urlParse = new Uri(baseUrl + "/api/parse");
            StartCoroutine(InitStart(urlParse.ToString()));
        }
        catch (Exception)
        {
            deviceId = string.Empty;
        }
    }

    /// <summary>
    /// MethodName is the full endpoint URL built by Start. The coroutine posts a device check and,
    /// on success, fills the player profile.
    /// </summary>
    IEnumerator InitStart(string MethodName)
    {
        calledInitStart = true;
        var OS = Environment.OSVersion.Version.ToString();

        string postData = "{\"timestamp\": \"" + System.DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + "\", \"gameid\": \"" + Gameid + "\", \"debug\": \"true\", \"data\":{ \"request_id\":\"" + Gameid + (leaderBoard + 1) + "\", \"device_info\":{ \"os\":\"wp\", \"osversion\": \"" + OS + "\",\"model\":\"GT-I9300\", \"isemulator\": false, \"gameversion\": \"1.0\", \"deviceId\":\"" + WWW.EscapeURL(deviceId) + "\" }, \"request\": { \"type\": \"check device Id\" } }}";
        WWWForm form = new WWWForm();
        form.AddField("request", postData);
        WWW www = new WWW(MethodName, form);
        yield return www;
        string response = www.text;

        // Any parse or field error is swallowed. The static state then stays unchanged, so the
        // next public call runs Start again.
        try
        {
            if (response != null)
            {
                var N = new JSONObject(response);

                responseDataClass dataResponse = new responseDataClass(N);

                // Only code "0000" counts as success. A data block without a code makes Equals
                // throw on null, and the catch below absorbs it.
                if (dataResponse != null && dataResponse.data != null && dataResponse.data.code.Equals("0000"))
                {
                    if (dataResponse.userprofile != null && dataResponse.userprofile.userName != null)
                    {
                        PlayerName = dataResponse.userprofile.userName;
                        initializedLeaderboard = true;
                    }

                    if (dataResponse.userprofile != null && dataResponse.userprofile.email != null && dataResponse.userprofile.email.Length > 0)
                    {
                        EmailId = dataResponse.userprofile.email.ElementAt(0);
                        initializedLeaderboard = true;
                    }

                    // Sends the static bestScore through SubmitScore with no screen and board 0.
                    // SubmitScore scales it by 100.
                    if (!sentHighScoreToServer)
                    {
                        currentScore = bestScore;
                        SubmitScore(null, currentScore, 0);
                        sentHighScoreToServer = true;
                    }
                }
            }
        }
        catch
        {

        }
    }

    /// <summary>
    /// Stores score × 100, so 12.345 becomes 1234.5 and is sent as 1234. Displays divide by 100 and
    /// show "12.34". The ldbScreen argument is not read; the screen comes from
    /// ScreenHandler.instance.
    /// </summary>
    public void SubmitScore(LeaderboardScreen ldbScreen, float score, int leaderboardId)
    {
        if (!initializedLeaderboard)
        {
            Start();
            return;
        }

        currentScore = score * 100;
        leaderBoard = leaderboardId;
        leaderboardScreen = ScreenHandler.instance.leaderboardScreen;
        if (deviceId != null && !deviceId.Equals(string.Empty))
        {
            try
            {
                // Resets the page bounds, so a reply without player rows leaves max at -1 and min
                // at 0 instead of stale ranks.
                maxPlayerIndex = -1;
                minPlayerIndex = 0;
                Uri urlParse = new Uri(baseUrl + "/sendscoreapi/parse");

                StartCoroutine(startSubmitScore(urlParse.ToString()));
            }
            catch (Exception)
            {
            }
        }
    }

    /// <summary>
    /// Sends the scaled score for the current board. It then records the global and daily ranks
    /// and, when a screen is present, fills the rows and the rank-change marker.
    /// </summary>
    IEnumerator startSubmitScore(string MethodName)
    {
        string postData = "{\"timestamp\": \"" + System.DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + "\", \"gameid\": \"" + Gameid + "\", \"debug\": \"true\", \"data\":{ \"request_id\":\"" + Gameid + (leaderBoard + 1) + "\",\"deviceId\":\"" + WWW.EscapeURL(deviceId) + "\" , \"request\": { \"type\": \"update and send score\", \"data\":{ \"score\":\"" + (int)currentScore + "\" } } }}";

        WWWForm form = new WWWForm();
        form.AddField("request", postData);
        WWW www = new WWW(MethodName, form);
        yield return www;
        string response = www.text;

        try
        {
            if (response != null)
            {
                // Renames keys in the reply text, so ScoresDataClass finds top24hrsPlayers and
                // hrsrank. Replace runs over the whole text, so any value holding those substrings
                // changes too.
                response = response.Replace("5top24hrsPlayers", "top24hrsPlayers").Replace("24hrsrank", "hrsrank");

                var N = new JSONObject(response);

                responseDataClass dataResponse = new responseDataClass(N);

                if (dataResponse != null && dataResponse.data != null && dataResponse.data.code.Equals("0000"))
                {
                    if (dataResponse.scores != null && dataResponse.scores.globalrank != null)
                    {
                        // Board 0 stores its rank in the first global rank static; every other id
                        // stores it in the second.
                        if (leaderBoard == 0)
                        {
                            globalLeaderBoard1Rank = string.Empty + dataResponse.scores.globalrank.Replace("\\", string.Empty);
                            string[] ranks = globalLeaderBoard1Rank.Split('/');
                            if (ranks.Length >= 1)
                            {
                                // Reads the number before the first '/'. A value of 1 sets the
                                // rank-one achievement flag. Non-numeric text throws
                                // FormatException, and the outer catch then drops the rest of the
                                // reply.
                                var globalScoreRank = int.Parse(ranks[0]);
                                if (globalScoreRank == 1)
                                {
                                    Game.achGlobalRankOneAchieved = 1;
                                }
                            }

                        }
                        else
                        {
                            globalLeaderBoard2Rank = string.Empty + dataResponse.scores.globalrank.Replace("\\", string.Empty);
                            string[] ranks = globalLeaderBoard2Rank.Split('/');
                            if (ranks.Length >= 1)
                            {
                                var globalScoreRank2 = int.Parse(ranks[0]);
                                if (globalScoreRank2 == 1)
                                {
                                    Game.achGlobalRankOneAchieved = 1;
                                }
                            }

                        }
                    }
                    if (dataResponse.scores != null && dataResponse.scores.hrsrank != null)
                    {
                    }

                    // With no screen, as in the InitStart submit, the coroutine stops after
                    // storing the global rank.
                    if (leaderboardScreen == null)
                    {
                        yield break;
                    }

                    if (dataResponse.scores != null && dataResponse.scores.top24hrsPlayers != null)
                    {
                        var PlayerIndex = -1;
                        // Reply row i is written to globalEntries[i], so the screen needs at least
                        // as many entries as rows. Slot 4 is also written below, so it needs at
                        // least five.
                        for (int i = 0; i < dataResponse.scores.top24hrsPlayers.Length; i++)
                        {
                            if (i == 0)
                            {
                                minPlayerIndex = dataResponse.scores.top24hrsPlayers.ElementAt(0).rank;
                            }
                            if (i == dataResponse.scores.top24hrsPlayers.Length - 1)
                            {
                                maxPlayerIndex = dataResponse.scores.top24hrsPlayers.ElementAt(i).rank;
                            }

                            leaderboardScreen.globalEntries[i].playerRank.text = dataResponse.scores.top24hrsPlayers.ElementAt(i).rank.ToString();

                            // The player's row is found by exact name match with PlayerName and
                            // labelled "Me". If several rows match, the last one sets PlayerIndex.
                            if (PlayerName.Equals(dataResponse.scores.top24hrsPlayers.ElementAt(i).userName))
                            {
                                leaderboardScreen.globalEntries[i].playerName.text = "Me";
                                PlayerIndex = i;
                            }
                            else
                            {
                                leaderboardScreen.globalEntries[i].playerName.text = dataResponse.scores.top24hrsPlayers.ElementAt(i).userName;
                            }

                            // The score text must be an integer string. For example, "1234" is
                            // shown as "12.34".
                            leaderboardScreen.globalEntries[i].playerScore.text = ((int.Parse(dataResponse.scores.top24hrsPlayers.ElementAt(i).score)) / 100.0f).ToString("0.00");
                        }
                        var prevRank = -1;
                        var currentRank = -1;
                        dailyRank = dataResponse.scores.hrsrank.Replace("\\", string.Empty);
                        // A change is computed only when an earlier daily rank exists for this
                        // board. The stored value is replaced with the new one first, so the next
                        // submit compares against this reply.
                        if ((leaderBoard == 0 && !prevRankChase.Equals(string.Empty)) || (leaderBoard == 1 && !prevRankPursuit.Equals(string.Empty)))
                        {
                            string rankDaily = string.Empty;
                            if (leaderBoard == 0)
                            {
                                rankDaily = prevRankChase;
                                prevRankChase = dailyRank;
                            }
                            else
                            {
                                rankDaily = prevRankPursuit;
                                prevRankPursuit = dailyRank;
                            }
                            string[] ranks = rankDaily.Split('/');
                            if (ranks.Length >= 1)
                            {
                                prevRank = int.Parse(ranks[0]);
                            }
                            ranks = dailyRank.Split('/');
                            if (ranks.Length >= 1)
                            {
                                currentRank = int.Parse(ranks[0]);
                            }

                            if (PlayerIndex != -1)
                            {
                                // The marker goes on the player's own row or, when the player is
                                // not listed, on slot 4, which is rewritten as the player's row
                                // below.
                                leaderboardScreen.globalEntries[PlayerIndex].UpdateRanks(prevRank - currentRank);
                            }
                            else
                            {
                                leaderboardScreen.globalEntries[4].UpdateRanks(prevRank - currentRank);
                            }
                            // For example, a previous "12/300" and a current "9/300" give 3.
                            rankDailyDifference = prevRank - currentRank;
                        }
                        else
                        {
                            // leaderBoard1 currentrank set
                            if (leaderBoard == 0)
                            {
                                prevRankChase = dailyRank;
                            }
                            else
                            {
                                prevRankPursuit = dailyRank;
                            }

                            if (PlayerIndex != -1)
                            {
                                leaderboardScreen.globalEntries[PlayerIndex].UpdateRanks(0);
                            }
                            else
                            {
                                leaderboardScreen.globalEntries[4].UpdateRanks(0);
                            }
                        }

                        // Shows the full global rank text, not just the number before '/'.
                        leaderboardScreen.rankText.text = string.Empty + dataResponse.scores.globalrank.Replace("\\", string.Empty);

                        // When the player is absent, slot 4 is replaced with the player's daily
                        // rank. maxPlayerIndex drops by one because that slot no longer shows the
                        // fetched rank. For rows ranked 1–5, max becomes 4, so the next forward
                        // page starts at 5.
                        if (PlayerIndex == -1)
                        {
                            leaderboardScreen.globalEntries[4].playerRank.text = dailyRank;
                            leaderboardScreen.globalEntries[4].playerName.text = "Me";
                            leaderboardScreen.globalEntries[4].playerScore.text = string.Empty;
                            maxPlayerIndex--;
                        }


                        // Runs only when both the handler and its label exist.
                        if (ScreenHandler.instance != null && ScreenHandler.instance.userMessageLabel != null)
                        {
                            GameoverScreen.updatePercentage(ScreenHandler.instance.userMessageLabel);
                        }
                    }
                }
            }
        }
        catch
        {
        }

    }


    /// <summary>
    /// Unlike SubmitScore, this method uses the screen passed in.
    /// </summary>
    public void fetchScore(LeaderboardScreen ldbScreen, int leaderboardId)
    {
        if (!initializedLeaderboard)
        {
            Start();
            return;
        }
        
        leaderBoard = leaderboardId;
        leaderboardScreen = ldbScreen;

        if (deviceId != null && !deviceId.Equals(string.Empty))
        {
            try
            {
                maxPlayerIndex = -1;
                minPlayerIndex = 0;
                Uri urlParse = new Uri(baseUrl + "/fetchScoreAndRankApi/parse");

  
                StartCoroutine(startFetchScore(urlParse.ToString()));
            }
            catch (Exception)
            {
            }
        }
    }

    /// <summary>
    /// Fetches the current top rows and ranks for the board without sending a score, and fills the
    /// screen rows. It does not touch the rank-change marker.
    /// </summary>
    IEnumerator startFetchScore(string MethodName)
    {
        string postData = "{\"timestamp\": \"" + System.DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + "\", \"gameid\": \"" + Gameid + "\", \"debug\": \"true\", \"data\":{ \"request_id\":\"" + Gameid + (leaderBoard + 1) + "\",\"deviceId\":\"" + WWW.EscapeURL(deviceId) + "\" , \"request\": { \"type\": \"fetch Scores And Ranks\" } }}";

        WWWForm form = new WWWForm();
        form.AddField("request", postData);
        WWW www = new WWW(MethodName, form);
        yield return www;
        string response = www.text;

        try
        {
            if (response != null)
            {
                // Case-sensitive renames make the reply fit responseDataClass. The rankedPlayers
                // object becomes "scores", and its topRankedPlayers list becomes top24hrsPlayers
                // inside it. The "24hrsrank" rename to "hrsrank" reaches that object as well.
                response = response.Replace("topRankedPlayers", "top24hrsPlayers").Replace("24hrsrank", "hrsrank").Replace("rankedPlayers", "scores");

                var N = new JSONObject(response);

                responseDataClass dataResponse = new responseDataClass(N);

                if (dataResponse != null && dataResponse.data != null && dataResponse.data.code.Equals("0000"))
                {
                    if (dataResponse.scores != null && dataResponse.scores.globalrank != null)
                    {
                    }
                    if (dataResponse.scores != null && dataResponse.scores.hrsrank != null)
                    {
                    }
                    if (dataResponse.scores != null && dataResponse.scores.top24hrsPlayers != null)
                    {
                        var PlayerIndex = -1;
                        for (int i = 0; i < dataResponse.scores.top24hrsPlayers.Length; i++)
                        {
                            if (i == 0)
                            {
                                minPlayerIndex = dataResponse.scores.top24hrsPlayers.ElementAt(0).rank;
                            }

                            if (i == dataResponse.scores.top24hrsPlayers.Length - 1)
                            {
                                maxPlayerIndex = dataResponse.scores.top24hrsPlayers.ElementAt(i).rank;
                            }

                            leaderboardScreen.globalEntries[i].playerRank.text = dataResponse.scores.top24hrsPlayers.ElementAt(i).rank.ToString();

                            if (PlayerName.Equals(dataResponse.scores.top24hrsPlayers.ElementAt(i).userName))
                            {
                                leaderboardScreen.globalEntries[i].playerName.text = "Me";
                                PlayerIndex = i;
                            }
                            else
                            {
                                leaderboardScreen.globalEntries[i].playerName.text = dataResponse.scores.top24hrsPlayers.ElementAt(i).userName; 
                    }
                    leaderboardScreen.globalEntries[i].playerScore.text = ((int.Parse(dataResponse.scores.top24hrsPlayers.ElementAt(i).score))/100.0f).ToString("0.00");
                        }
                        // The player's own row replaces slot 4 only on the page starting at rank
                        // 1. hrsrank is shown here without stripping backslashes.
                        if (PlayerIndex == -1 && minPlayerIndex == 1)
                        {
                            dailyRank = dataResponse.scores.hrsrank;
                            leaderboardScreen.globalEntries[4].playerRank.text = dailyRank;
                            leaderboardScreen.globalEntries[4].playerName.text = "Me";
                            leaderboardScreen.globalEntries[4].playerScore.text = string.Empty;

                            maxPlayerIndex--;
                        }
                    }

                }
            }
        }
        catch
        {
        }
    }

    /// <summary>
    /// forwardRank pages up by five ranks past the last row shown. Otherwise it pages down to the
    /// five ranks before the first row. The statics set by the previous fetch drive both
    /// directions.
    /// </summary>
    public void fetchNextScore(LeaderboardScreen ldbScreen, int leaderboardId, bool forwardRank)
    {
        if (!initializedLeaderboard)
        {
            Start();
            return;
        }
        
        leaderBoard = leaderboardId;
        leaderboardScreen = ldbScreen;

        if (deviceId != null && !deviceId.Equals(string.Empty))
        {
            try
            {

                if (forwardRank)
                {
                    // For example, a last row at rank 5 gives a window of 6–10.
                    minrank = maxPlayerIndex + 1;
                    maxrank = minrank + 4;
                }
                else
                {
                    // For example, a first row at rank 11 gives 6–10.
                    minrank = minPlayerIndex - 5;
                    maxrank = minPlayerIndex - 1;

                    // 1 - 5
                    if (minrank < 1)
                    {
                        // For example, a first row at rank 3 gives -2–2, which is clamped to 1 and
                        // then widened to 5. The result is the page 1–5.
                        minrank = 1;
                    }
                    if (maxrank < 5)
                    {
                        maxrank = 5;
                    }
                }

                Uri urlParse = new Uri(baseUrl + "/fetchscoreapi/parse");


                StartCoroutine(startFetchNextScore(urlParse.ToString()));
            }
            catch (Exception)
            {
            }
        }
    }

    /// <summary>
    /// Requests the 24-hour scope for the minrank–maxrank window. The reply's top-level
    /// rankedPlayers array is read directly, without the key renames the other coroutines use.
    /// </summary>
    IEnumerator startFetchNextScore(string MethodName)
    {
        string postData = "{\"timestamp\": \"" + System.DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + "\", \"gameid\": \"" + Gameid + "\", \"debug\": \"true\", \"data\":{ \"request_id\":\"" + Gameid + (leaderBoard + 1) + "\",\"deviceId\":\"" + WWW.EscapeURL(deviceId) + "\" , \"request\": { \"type\": \"fetch scores\", \"data\":{ \"scope\":\"24hrs\" , \"startingrank\":\"" + minrank + "\",\"endingrank\":\"" + maxrank + "\"} } }}";

        WWWForm form = new WWWForm();
        form.AddField("request", postData);
        WWW www = new WWW(MethodName, form);
        yield return www;
        string response = www.text;

        try
        {
            if (response != null)
            {
                var N = new JSONObject(response);

                responseDataClass dataResponse = new responseDataClass(N);

                // An empty rankedPlayers array leaves the field null, so such a reply changes
                // nothing on screen.
                if (dataResponse != null && dataResponse.data != null && dataResponse.data.code.Equals("0000") && dataResponse.rankedPlayers != null)
                {
                    // Called before any row of the new page is written.
                    leaderboardScreen.ResetUpdateRanksGlobal();

                    var PlayerIndex = -1;
                    for (int i = 0; i < dataResponse.rankedPlayers.Length; i++)
                    {
                        if (i == 0)
                        {
                            minPlayerIndex = dataResponse.rankedPlayers.ElementAt(0).rank;
                        }

                        if (i == dataResponse.rankedPlayers.Length - 1)
                        {
                            maxPlayerIndex = dataResponse.rankedPlayers.ElementAt(i).rank;
                        }

                        leaderboardScreen.globalEntries[i].playerRank.text = dataResponse.rankedPlayers.ElementAt(i).rank.ToString();

                        if (PlayerName.Equals(dataResponse.rankedPlayers.ElementAt(i).userName))
                        {
                            leaderboardScreen.globalEntries[i].playerName.text = "Me";
                            PlayerIndex = i;
                        }
                        else
                        {
                            leaderboardScreen.globalEntries[i].playerName.text = dataResponse.rankedPlayers.ElementAt(i).userName;
                        }
                        leaderboardScreen.globalEntries[i].playerScore.text = ((int.Parse(dataResponse.rankedPlayers.ElementAt(i).score)) / 100.0f).ToString("0.00");
                    }
                    // On the first page without the player, slot 4 shows the daily rank and marker
                    // saved by an earlier submit or fetch.
                    if (PlayerIndex == -1 && minPlayerIndex == 1)
                    {
                        leaderboardScreen.globalEntries[4].playerRank.text = dailyRank;
                        leaderboardScreen.globalEntries[4].playerName.text = "Me";
                        leaderboardScreen.globalEntries[4].playerScore.text = string.Empty;
                        maxPlayerIndex--;
                        leaderboardScreen.globalEntries[4].UpdateRanks(rankDailyDifference);

                    }
                    // When the player is listed on this page, the saved change marker moves to
                    // that row.
                    if (PlayerIndex != -1)
                    {
                        leaderboardScreen.globalEntries[PlayerIndex].UpdateRanks(rankDailyDifference);
                    }
                }
            }
        }
        catch
        {
        }
    }

    /// <summary>
    /// Name and email are stored locally before the request starts, so they remain set whatever the
    /// server returns.
    /// </summary>
    public void updateNameEmailId(string name, string emailid)
    {
        if (deviceId != null && !deviceId.Equals(string.Empty))
        {
            try
            {
                EmailId = emailid;
                PlayerName = name;

                Uri urlParse = new Uri(baseUrl + "/updateuserapi/parse");


                StartCoroutine(startUpdateName(urlParse.ToString()));
            }
            catch (Exception)
            {
            }
        }
    }

    IEnumerator startUpdateName(string MethodName)
    {
        string request = string.Empty;

        // The email array is sent only when the value contains "@"; otherwise only the user name
        // is updated. Here request_id always ends in "1", whatever the board.
        if (EmailId.Contains("@"))
        {
            request = "{\"timestamp\": \"" + System.DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + "\", \"gameid\": \"" + Gameid + "\", \"debug\": \"true\", \"data\":{ \"request_id\":\"" + Gameid + "1\",\"deviceId\":\"" + WWW.EscapeURL(deviceId) + "\" , \"request\": { \"type\": \"update userProfile\", \"data\":{ \"userName\":\"" + JsonEscape(PlayerName) + "\",\"email\":[\"" + JsonEscape(EmailId) + "\"] } } }}";
        }
        else
        {
            request = "{\"timestamp\": \"" + System.DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + "\", \"gameid\": \"" + Gameid + "\", \"debug\": \"true\", \"data\":{ \"request_id\":\"" + Gameid + "1\",\"deviceId\":\"" + WWW.EscapeURL(deviceId) + "\" , \"request\": { \"type\": \"update userProfile\", \"data\":{ \"userName\":\"" + JsonEscape(PlayerName) + "\" } } }}";
        }

        WWWForm form = new WWWForm();
        form.AddField("request", request);
        WWW www = new WWW(MethodName, form);
        yield return www;
        string response = www.text;

        try
        {
            if (response != null)
            {
                var N = new JSONObject(response);

                responseDataClass dataResponse = new responseDataClass(N);

                // On success, the server's copy replaces the local name and email, and the
                // leaderboard counts as initialized.
                if (dataResponse.data != null && dataResponse.data.code.Equals("0000"))
                {
                    if (dataResponse.userprofile != null && dataResponse.userprofile.userName != null)
                    {
                        PlayerName = dataResponse.userprofile.userName;
                        initializedLeaderboard = true;
                    }

                    if (dataResponse.userprofile != null && dataResponse.userprofile.email != null && dataResponse.userprofile.email.Length > 0)
                    {
                        EmailId = dataResponse.userprofile.email[0];
                        initializedLeaderboard = true;
                    }

                }
            }
        }
        catch
        {
        }
    }


    private static string JsonEscape(string value)
    {
        if (value == null)
        {
            return string.Empty;
        }
        var sb = new System.Text.StringBuilder(value.Length);
        foreach (char c in value)
        {
            if (c == '"' || c == '\\')
            {
                sb.Append('\\').Append(c);
            }
            else if (c < 0x20)
            {
                sb.Append("\\u").Append(((int)c).ToString("x4"));
            }
            else
            {
                sb.Append(c);
            }
        }
        return sb.ToString();
    }

    /// <summary>
    /// Awake runs before Start, so only the surviving component starts requests. It persists across
    /// scene loads, and duplicates destroy their own GameObject.
    /// </summary>
    void Awake()
    {
        if (instance == null)
        {
            DontDestroyOnLoad(transform.gameObject);
            instance = this;
        }
        else
        {
            Destroy(gameObject);
        }
    }
}


/// <summary>
/// Holds the profile block of a reply. email stays null when the field is missing or the array is
/// empty, which is why callers check both null and Length.
/// </summary>
public class UserprofileDataClass
{
    public string userName;
    public string[] email;

    /// <summary>
    /// An exception from a malformed field is swallowed, leaving whatever fields were already set.
    /// </summary>
    public UserprofileDataClass(JSONObject jsnObj)
    {
        try
        {
        if (jsnObj.HasField("userName"))
        {
            this.userName = jsnObj.GetField("userName").str;
        }

        if (jsnObj.HasField("email")) {
            List<JSONObject> list = jsnObj.GetField ("email").list;
            if (list.Count == 0) {
                return;
            }

            this.email = new string[list.Count];

            for (int i = 0; i < list.Count; i++) {
                this.email [i] = list [i].str;
            }

        }
        }
        catch (Exception)
        {
        }
    }
}

/// <summary>
/// Holds a reply's status block. Callers treat code "0000" as success and never read result or
/// requestid.
/// </summary>
public class DataDataClass
{
    public string code;
    public string result;
    public string requestid;

    public DataDataClass(JSONObject jsnObj)
    {
        try
        {
            if (jsnObj.HasField("code"))
            {
                this.code = jsnObj.GetField("code").str;
            }

            if (jsnObj.HasField("result"))
            {
                this.result = jsnObj.GetField("result").str;
            }

            if (jsnObj.HasField("requestid"))
            {
                this.requestid = jsnObj.GetField("requestid").str;
            }
        }
        catch (Exception)
        {
        }

    }

}

/// <summary>
/// Holds a whole reply parsed from a JSONObject. Each part stays null when its key is absent, and
/// callers test for null before use.
/// </summary>
public class responseDataClass
{
    public string deviceid;
    public UserprofileDataClass userprofile;
    public ScoresDataClass scores;
    public DataDataClass data;
    public RankedPlayer[] rankedPlayers;

    public responseDataClass(JSONObject jsnObj)
    {
        try
        {
            if (jsnObj.HasField("deviceid"))
            {
                this.deviceid = jsnObj.GetField("deviceid").str;
            }

            if (jsnObj.HasField("userprofile"))
            {
                this.userprofile = new UserprofileDataClass(jsnObj.GetField("userprofile"));
            }

            if (jsnObj.HasField("userprofile"))
            {
                this.userprofile = new UserprofileDataClass(jsnObj.GetField("userprofile"));
            }

            if (jsnObj.HasField("scores"))
            {
                this.scores = new ScoresDataClass(jsnObj.GetField("scores"));
            }
            if (jsnObj.HasField("data"))
            {
                this.data = new DataDataClass(jsnObj.GetField("data"));
            }

            // An empty array returns early and leaves rankedPlayers null. Because this is the last
            // field read, nothing else is skipped.
            if (jsnObj.HasField("rankedPlayers"))
            {
                List<JSONObject> list = jsnObj.GetField("rankedPlayers").list;
                if (list.Count == 0)
                {
                    return;
                }

                this.rankedPlayers = new RankedPlayer[list.Count];

                for (int i = 0; i < list.Count; i++)
                {
                    this.rankedPlayers[i] = new RankedPlayer(list[i]);
                }

            }
        }
        catch (Exception)
        {


        }

    }
}

/// <summary>
/// Holds one leaderboard row. rank is read as a number and truncated to int. score stays text,
/// which callers pass to int.Parse, so a missing score throws there.
/// </summary>
public class RankedPlayer
{
    public int rank;
    public string userName;
    public string score;

    public RankedPlayer(JSONObject jsnObj)
    {
        try
        {
            if (jsnObj.HasField("rank"))
            {
                this.rank = (int)jsnObj.GetField("rank").n;
            }
            if (jsnObj.HasField("userName"))
            {
                this.userName = jsnObj.GetField("userName").str;
            }

            if (jsnObj.HasField("score"))
            {
                this.score = jsnObj.GetField("score").str;
            }
        }
        catch (Exception)
        {

        }
    }
}

/// <summary>
/// Keeps globalrank and hrsrank as raw text, which callers split on '/'. An empty player array
/// leaves top24hrsPlayers null, so the row-filling code is skipped.
/// </summary>
public class ScoresDataClass
{
    public string globalrank;
    public string hrsrank;
    public RankedPlayer[] top24hrsPlayers;

    public ScoresDataClass(JSONObject jsnObj)
    {
        try
        {
            if (jsnObj.HasField("globalrank"))
            {
                this.globalrank = jsnObj.GetField("globalrank").str;
            }

            if (jsnObj.HasField("hrsrank"))
            {
                this.hrsrank = jsnObj.GetField("hrsrank").str;
            }


            if (jsnObj.HasField("top24hrsPlayers"))
            {
                List<JSONObject> list = jsnObj.GetField("top24hrsPlayers").list;
                if (list.Count == 0)
                {
                    return;
                }

                this.top24hrsPlayers = new RankedPlayer[list.Count];

                for (int i = 0; i < list.Count; i++)
                {
                    this.top24hrsPlayers[i] = new RankedPlayer(list[i]);
                }

            }
        }
        catch (Exception)
        {
        }

    }
}

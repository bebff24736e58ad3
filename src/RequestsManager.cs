/*
 * Handles asking friends for lives and sending lives through SocialRequests. updateRequests
 * refreshes a cached copy of the pending request list, and each refresh fires
 * signalOnRequestUpdated. The request getters filter that cache by mode and object, drop friends
 * accepted within the last five minutes, and keep one request per friend. Accepting deletes the
 * requests on the social side and refreshes the cache, and only then marks the friends as accepted
 * and acts.
 */
using System.Collections.Generic;
using System;
using UnityEngine;

public class RequestsManager {
    const int REQUESTS_TIMEOUT = 300; // 5 minutes
    const string LIFE_OBJECT = "life";
    const string SEND_LIVES_KEY = "last_send_life";
    /// <summary>
    /// 36 hours in seconds (129600), the minimum gap between send-lives prompts.
    /// </summary>
    const int SEND_LIVES_INTERVAL = 36 * 3600;

    private static RequestsManager instance = null;
    private static CallbackVoid os;

    public SignalVoid signalOnRequestUpdated = new SignalVoid();
    
    /// <summary>
    /// Keys are the prefix, an underscore and the friend id; values are the acceptance time from
    /// TimeUtils.Now.
    /// </summary>
    private Dictionary<string, int> requestsCache = new Dictionary<string, int>();
    private List<SocialRequests.ObjectRequest> pending_requests = new List<SocialRequests.ObjectRequest>();
    /// <summary>
    /// Write-only: assigning replaces the list and notifies listeners, while readers use
    /// pending_requests directly.
    /// </summary>
    private List<SocialRequests.ObjectRequest> pendingRequests {
        set {
            pending_requests = value;
            signalOnRequestUpdated.Invoke();
        }
    }

    private void updateRequests(CallbackVoid callback) {
    	// A null callback becomes a no-op, so the completion lambda can call it unconditionally.
    	if (callback == null) {
    		callback = () => {};
    	}
    	SocialRequests.Instance.getPendingRequestsWithPayload((List<SocialRequests.ObjectRequest> list) => {
    		pendingRequests = list;
    		callback();
    	});
    }

    // ================== P U B L I C   M E T H O D S ================== //
    
    public void init() {
    	updateRequests(null);
    }
    
    public void askForLives(List<string> user_ids, CallbackSuccess callback) {
    	SocialRequests.Instance.askForObject(Translation._("I need your help. Give me a Life."), user_ids, LIFE_OBJECT, callback);
    }

    public void sendLives(List<string> user_ids, CallbackSuccess callback) {
	    SocialRequests.Instance.sendObject(Translation._("I am giving you a Life. Play the game now!"), user_ids, LIFE_OBJECT, callback);
    }

    /// <summary>
    /// True only when the player is socially logged in, has launched more than 4 times, has reached
    /// level 15, has invitable friends, and the last sendLivesShown was more than 36 hours ago.
    /// With no stored time, the default of 0 makes that last test pass.
    /// </summary>
    public bool isTimeToSendLives() {
        if (!ApiAuth.Instance.isSocialLoggedIn) {
            return false;
        }
        var cp = Api.Instance.currentPlayer;
        if (cp.launch > 4 && LevelManager.Instance.playerNextLevel >= 15) {
            // Can we invite?
            if (FriendsManager.Instance.invitableFriends.Count > 0) {
                int last = KeyValue.readInt(SEND_LIVES_KEY, 0);
                int now = TimeUtils.Now;
                if (now - last > SEND_LIVES_INTERVAL) {
                    // Yes, time to send lives
                    return true;
                }
            }
        }
        return false;
    }

    public void sendLivesShown() {
        KeyValue.writeInt(SEND_LIVES_KEY, TimeUtils.Now);
    }

    // ================== P R I V A T E   M E T H O D S ================== //
    
    private bool isAcceptedId(string prefix, string id) {
        string key = prefix + "_" + id;
        if (requestsCache.ContainsKey(key)) {
            int timestamp = requestsCache[key];
            int now = TimeUtils.Now;
            if (now - timestamp > REQUESTS_TIMEOUT) {
                // Id is valid
                return true;
            }
        } else {
            // Never counted, it's valid then
            return true;
        }
        return false;
    }

    private void acceptId(string prefix, string id) {
        string key = prefix + "_" + id;
        requestsCache[key] = TimeUtils.Now;
    }

    public void askLiveAccept(List<SocialRequests.ObjectRequest> requests, CallbackSuccess callback) {
        List<SocialRequests.Request> rqs = new List<SocialRequests.Request>();
        List<string> user_ids = new List<string>();
        foreach (var request in requests) {
            rqs.Add(request.request);
            user_ids.Add(request.friend.id);
        }
        // The cache is refreshed whether or not the delete succeeded. On success, the same friends
        // are marked and sent a life back, and callback is handed on to sendLives.
        SocialRequests.Instance.deleteRequests(rqs, (success) => {
            updateRequests(() => {
                if (success) {
                    foreach (var request in requests) {
                        acceptId("ask_life", request.friend.id);
                    }
                    sendLives(user_ids, callback);
                } else {
                    callback(false);
                }
            });
        });
    }

    public void sendLivesAccept(List<SocialRequests.ObjectRequest> requests, CallbackSuccess callback) {
        List<SocialRequests.Request> rqs = new List<SocialRequests.Request>();
        foreach (var request in requests) {
            rqs.Add(request.request);
        }
        // Once deletion succeeds, each request in the list returns one life through LifeManager
        // before callback(true).
        SocialRequests.Instance.deleteRequests(rqs, (success) => {
            updateRequests(() => {
                if (success) {
                    foreach (var request in requests) {
                        acceptId("send_life", request.friend.id);
                        LifeManager.Instance.returnLife();
                    }
                    callback(true);
                } else {
                    callback(false);
                }
            });
        });
    }

    /// <summary>
    /// Keeps the first request for each friend id, in the original order.
    /// </summary>
    private List<SocialRequests.ObjectRequest> getUnique(List<SocialRequests.ObjectRequest> arr) {
        List<SocialRequests.ObjectRequest> res = new List<SocialRequests.ObjectRequest>();
        List<string> ids = new List<string>();
        foreach (var request in arr) {
            string uid = request.friend.id;
            if (!ids.Contains(uid)) {
                ids.Add(uid);
                res.Add(request);
            }
        }
        return res;
    }

    private List<SocialRequests.ObjectRequest> getRequests(string object_id, SocialRequests.RequestMode type, string cache_key) {
        var objs = new List<SocialRequests.ObjectRequest>();
        foreach (var it in pending_requests) {
            if (it.mode == type && it.objectId == object_id) {
                if (isAcceptedId(cache_key, it.friend.id)) {
                    objs.Add(it);
                }
            }
        }
        return getUnique(objs);
    }

    public List<SocialRequests.ObjectRequest> askForLivesRequests {
        get {
            return getRequests(LIFE_OBJECT, SocialRequests.RequestMode.Ask, "ask_life");
        }
    }

    public List<SocialRequests.ObjectRequest> sendLiveRequests {
        get {
            return getRequests(LIFE_OBJECT, SocialRequests.RequestMode.Send, "send_life");
        }
    }

    /// <summary>
    /// Each getter rebuilds its list, so this filters the cache twice.
    /// </summary>
    public int getRequestQuantity() {
        return askForLivesRequests.Count + sendLiveRequests.Count;
    }

    public static void relogin() {
        instance = null;
    }

    public static RequestsManager Instance { 
        get { 
            if (instance == null) { 
                instance = new RequestsManager();
            }
            return instance;
        }
    }
}

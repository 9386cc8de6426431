/*
 * Callback signatures for token requests and tweet posting, each reporting success.
 */
namespace Twitter {
    public delegate void AccessTokenCallback(bool success, AccessTokenResponse response);
    public delegate void PostTweetCallback(bool success);
    public delegate void RequestTokenCallback(bool success, RequestTokenResponse response);
}

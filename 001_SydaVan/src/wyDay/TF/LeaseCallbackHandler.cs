/*
 * Handler signature for lease callbacks, receiving the sender and a StatusArgs.
 */
namespace wyDay.TF
{
    public delegate void LeaseCallbackHandler(object sender, StatusArgs e);
}

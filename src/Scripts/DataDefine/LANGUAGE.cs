// Label ids (fields lb_<id> of cfg_LanguageLabel) of the message texts that the code names.
public enum LANGUAGE
{
    CLEAR_DESK_HINT = 150,      // delete confirm (postcard, diary)
    BUY_DECO_HINT = 151,        // buy food: {0} name, {1} price
    BUY_SELL_DECO_HINT = 152,   // buy other goods: {0} name
    BUY_DECO_MAX = 153,         // sold out
    BUY_DECO_FAIL = 154,        // not enough clovers
    CODE_HINT = 155,            // code exchange input hint
}

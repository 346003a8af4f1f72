// GameDefine is the namespace of the shared game enums (EUserActionType, EShopType). Two screens
// name them as GameDefine.X and every other file uses the bare name; both spellings reach the one
// type through this directive.
global using GameDefine;

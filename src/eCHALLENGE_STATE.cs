// The challenge FSM has the tower's states (KChallengeManager binds {name}_ENTER/_UPDATE/_EXIT).
global using eCHALLENGE_STATE = eTOWER_STATE;

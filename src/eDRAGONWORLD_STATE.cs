// The dragon world FSM has the tower's states (KDragonWorldManager binds {name}_ENTER/_UPDATE/_EXIT).
global using eDRAGONWORLD_STATE = eTOWER_STATE;

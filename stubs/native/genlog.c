/* Stand-in for the log and report part of CommonFlow.dll (GenLog.cs, 011 CDC.cs). */
#include "commonflow.h"
